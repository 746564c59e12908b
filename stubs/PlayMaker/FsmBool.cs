// Stand-in for PlayMaker (HutongGames.PlayMaker.FsmBool): a bool variable, shared by the actions that hold it.
namespace HutongGames.PlayMaker
{
	public class FsmBool : NamedVariable
	{
		public bool Value { get; set; }

		public static implicit operator FsmBool(bool value)
		{
			return new FsmBool { Value = value };
		}
	}
}
