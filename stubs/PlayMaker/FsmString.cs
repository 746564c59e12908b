// Stand-in for PlayMaker (HutongGames.PlayMaker.FsmString): a string variable, shared by the actions that hold it.
namespace HutongGames.PlayMaker
{
	public class FsmString : NamedVariable
	{
		public string Value { get; set; } = "";

		public static implicit operator FsmString(string value)
		{
			return new FsmString { Value = value };
		}
	}
}
