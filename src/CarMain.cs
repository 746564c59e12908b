using UnityEngine;

/// <summary>The player's car in a race; pauses the game.</summary>
public class CarMain : MonoBehaviour
{
	public void PauseGame()
	{
		throw new System.NotImplementedException();
	}
}
