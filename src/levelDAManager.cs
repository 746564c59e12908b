using UnityEngine;

/// <summary>Driving academy level in play: restart, go to a level, hide the game menu.</summary>
public class levelDAManager : MonoBehaviour
{
	public static levelDAManager currentLevelMan;

	public static void hideGameMenu()
	{
		throw new System.NotImplementedException();
	}

	public static void restartCurrentLevel()
	{
		throw new System.NotImplementedException();
	}

	public static void gotoLevel(int level)
	{
		throw new System.NotImplementedException();
	}
}
