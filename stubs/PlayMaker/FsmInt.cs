// Stand-in for PlayMaker (HutongGames.PlayMaker.FsmInt): an int variable, shared by the actions that hold it.
namespace HutongGames.PlayMaker
{
	public class FsmInt : NamedVariable
	{
		public int Value { get; set; }

		public static implicit operator FsmInt(int value)
		{
			return new FsmInt { Value = value };
		}
	}
}
