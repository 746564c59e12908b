// Stand-in for PlayMaker (HutongGames.PlayMaker.FsmState): a named state with its actions and the
// transitions its events lead to.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
	public class FsmState
	{
		public string Name;
		public FsmStateAction[] Actions;
		// Event name to the name of the state it goes to.
		public Dictionary<string, string> Transitions = new Dictionary<string, string>();

		public FsmState AddTransition(string eventName, string toState)
		{
			Transitions[eventName] = toState;
			return this;
		}
	}
}
