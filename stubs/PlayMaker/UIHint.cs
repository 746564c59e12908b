// Stand-in for PlayMaker (HutongGames.PlayMaker.UIHint): the editor hints used.
namespace HutongGames.PlayMaker
{
	public enum UIHint
	{
		Variable,
	}
}
