using UnityEngine;

/// <summary>
/// Holds values only; nothing here reads or changes them.
/// </summary>
public class miniMapInfo : MonoBehaviour {
public int cameraSize;
public float height;
	// Use this for initialization
	void Start () {
	
	}
}
