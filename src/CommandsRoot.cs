using UnityEngine;

/// <summary>
/// Parent of the command objects; kept across scenes so a chain of commands outlives the scene
/// that made it.
/// </summary>
public class CommandsRoot : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
