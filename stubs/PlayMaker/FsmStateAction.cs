// Stand-in for PlayMaker (HutongGames.PlayMaker.FsmStateAction): an action of an FSM state. OnEnter runs
// on entering the state, then OnUpdate each frame and OnGUI each GUI pass until the action calls Finish.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; internal set; }
		public bool Finished { get; internal set; }

		public GameObject Owner
		{
			get { return Fsm != null ? Fsm.GameObject : null; }
		}

		public void Finish()
		{
			Finished = true;
		}

		public virtual void Reset()
		{
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnUpdate()
		{
		}

		public virtual void OnGUI()
		{
		}

		public virtual void OnExit()
		{
		}
	}
}
