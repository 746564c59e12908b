/*
 * Holds a fullscreen flag and a width and height as public inspector fields.
 */
using UnityEngine;

public class SetScreenResolution : MonoBehaviour {


	
	public bool fullscreen;
	public int width ;
	public int height;

	
	
	
	void Awake () {
			
	}
	void Start()
	{
	}
}
