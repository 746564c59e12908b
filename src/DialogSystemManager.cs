using UnityEngine;

/// <summary>
/// Both messages are empty, so the component does nothing at runtime.
/// </summary>
public class DialogSystemManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
