using UnityEngine;

/// <summary>One story dialog: speaker, text, image, voice and what follows.</summary>
public class DialogInfo : MonoBehaviour
{
	public string player;
	public string desc;
	public string image;
	public AudioClip voice;
	public string nextScene;
	public string nextDialogID;
}
