// Stand-in for PlayMaker (HutongGames.PlayMaker.FsmFloat): a float variable, shared by the actions that hold it.
namespace HutongGames.PlayMaker
{
	public class FsmFloat : NamedVariable
	{
		public float Value { get; set; }

		public static implicit operator FsmFloat(float value)
		{
			return new FsmFloat { Value = value };
		}
	}
}
