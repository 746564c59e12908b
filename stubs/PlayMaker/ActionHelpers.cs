// Stand-in for PlayMaker (HutongGames.PlayMaker.ActionHelpers): finding an FSM on an object by name.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public static class ActionHelpers
	{
		// The object's FSM of that name, or its first FSM when none has it.
		public static PlayMakerFSM GetGameObjectFsm(GameObject go, string fsmName)
		{
			foreach (PlayMakerFSM fsm in go.GetComponents<PlayMakerFSM>())
				if (fsm.Fsm.Name == fsmName)
					return fsm;
			return go.GetComponent<PlayMakerFSM>();
		}
	}
}
