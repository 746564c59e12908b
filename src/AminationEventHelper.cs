using UnityEngine;

/// <summary>
/// Forwards an animation event's string as a SendMessage to target.
/// </summary>
public class AminationEventHelper : MonoBehaviour {

	public GameObject target; 


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// target must be assigned, and a receiver for command is required on it.
	/// </summary>
	void Message(string command)
	{
	target.SendMessage(command);	
	}

}
