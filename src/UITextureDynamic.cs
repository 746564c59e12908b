using UnityEngine;

/// <summary>
/// A texture shown from a file under Resources, loaded when enabled; none when the file is absent.
/// </summary>
public class UITextureDynamic : UITexture
{
	[SerializeField]
	string file = "";

	public string File
	{
		set
		{
			file = value;
		}
	}

	void OnEnable()
	{
		mainTexture = Resources.Load(file) as Texture2D;
	}
}
