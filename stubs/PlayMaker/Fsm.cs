// Stand-in for PlayMaker (HutongGames.PlayMaker.Fsm): a state machine run by its PlayMakerFSM. The first
// state added is entered at Start; an event with a transition in the active state goes to its target, and
// a state whose actions have all finished sends "FINISHED".
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		public string Name = "FSM";
		public MonoBehaviour Owner;
		public FsmVariables Variables = new FsmVariables();
		public List<FsmState> States = new List<FsmState>();
		// Every event this FSM was sent, in order.
		public List<string> Events = new List<string>();
		public FsmState ActiveState;

		int entry;
		bool finished;

		public GameObject GameObject
		{
			get { return Owner != null ? Owner.gameObject : null; }
		}

		public string ActiveStateName
		{
			get { return ActiveState != null ? ActiveState.Name : null; }
		}

		public FsmState AddState(string name, params FsmStateAction[] actions)
		{
			FsmState state = new FsmState { Name = name, Actions = actions };
			foreach (FsmStateAction action in actions)
				action.Fsm = this;
			States.Add(state);
			return state;
		}

		/// <summary>
		/// This stub enters the first state added, unlike PlayMaker, where an FSM starts in the
		/// state named by its StartState setting, whichever state was made first.
		/// </summary>
		public void Start()
		{
			if (ActiveState == null && States.Count > 0)
				SetState(States[0].Name);
		}

		public void SetState(string name)
		{
			FsmState next = States.Find(s => s.Name == name);
			if (next == null)
			{
				Debug.LogError("Fsm " + Name + ": no state " + name);
				return;
			}
			if (ActiveState != null)
				foreach (FsmStateAction action in ActiveState.Actions)
					action.OnExit();
			ActiveState = next;
			int current = ++entry;
			finished = false;
			foreach (FsmStateAction action in next.Actions)
				action.Finished = false;
			foreach (FsmStateAction action in next.Actions)
			{
				if (entry != current)
					return;
				action.OnEnter();
			}
			CheckFinished(current);
		}

		public void Event(string fsmEventName)
		{
			Events.Add(fsmEventName);
			string to;
			if (ActiveState != null && ActiveState.Transitions.TryGetValue(fsmEventName, out to))
				SetState(to);
		}

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			if (ownerDefault == null)
				return null;
			return ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner ? GameObject : ownerDefault.GameObject.Value;
		}

		public void Update()
		{
			Run(false);
		}

		public void OnGUI()
		{
			Run(true);
		}

		void Run(bool gui)
		{
			if (ActiveState == null)
				return;
			int current = entry;
			foreach (FsmStateAction action in ActiveState.Actions)
			{
				if (entry != current)
					return;
				if (action.Finished)
					continue;
				if (gui)
					action.OnGUI();
				else
					action.OnUpdate();
			}
			CheckFinished(current);
		}

		void CheckFinished(int current)
		{
			if (entry != current || finished)
				return;
			foreach (FsmStateAction action in ActiveState.Actions)
				if (!action.Finished)
					return;
			finished = true;
			Event("FINISHED");
		}
	}
}
