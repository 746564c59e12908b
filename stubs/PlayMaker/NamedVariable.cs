// Stand-in for PlayMaker (HutongGames.PlayMaker.NamedVariable): the base of the FSM variables.
namespace HutongGames.PlayMaker
{
	public abstract class NamedVariable
	{
		public string Name { get; set; } = "";
	}
}
