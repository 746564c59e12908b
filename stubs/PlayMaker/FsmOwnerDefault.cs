// Stand-in for PlayMaker (HutongGames.PlayMaker.FsmOwnerDefault): an action's target, the owner by default.
namespace HutongGames.PlayMaker
{
	public class FsmOwnerDefault
	{
		public OwnerDefaultOption OwnerOption { get; set; }
		public FsmGameObject GameObject { get; set; } = new FsmGameObject();
	}
}
