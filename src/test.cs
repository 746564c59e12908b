using UnityEngine;

/// <summary>
/// Empty component with only stub Unity callbacks.
/// </summary>
public class test : MonoBehaviour {


	// Use this for initialization
	void Awake () {	
	
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
