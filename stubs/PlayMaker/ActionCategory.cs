// Stand-in for PlayMaker (HutongGames.PlayMaker.ActionCategory): the built-in action categories used.
namespace HutongGames.PlayMaker
{
	public enum ActionCategory
	{
		Video,
	}
}
