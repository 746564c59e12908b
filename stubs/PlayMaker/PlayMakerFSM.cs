// Stand-in for PlayMaker (PlayMakerFSM): the component that runs an Fsm: its first state is entered at
// Start, then the active state's actions get Update and OnGUI.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	Fsm fsm;

	public Fsm Fsm
	{
		get
		{
			if (fsm == null)
				fsm = new Fsm { Owner = this };
			return fsm;
		}
	}

	public FsmVariables FsmVariables
	{
		get { return Fsm.Variables; }
	}

	void Start()
	{
		Fsm.Start();
	}

	void Update()
	{
		Fsm.Update();
	}

	void OnGUI()
	{
		Fsm.OnGUI();
	}
}
