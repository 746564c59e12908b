// Stand-in for PlayMaker (HutongGames.PlayMaker.OwnerDefaultOption): the FSM's own object, or a given one.
namespace HutongGames.PlayMaker
{
	public enum OwnerDefaultOption
	{
		UseOwner,
		SpecifyGameObject,
	}
}
