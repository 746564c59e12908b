using UnityEngine;

/// <summary>The player's car in a race; pauses the game.</summary>
public class CarMain : MonoBehaviour
{
	/// <summary>
	/// Stops the game's time when it runs, and starts it again when it is stopped.
	/// </summary>
	public void PauseGame()
	{
		Time.timeScale = Time.timeScale == 0f ? 1f : 0f;
	}
}
