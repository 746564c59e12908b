using UnityEngine;

/// <summary>
/// Runs the driving academy scene: one object a level, of which the current one is active, and the
/// game menu shown over them. The level chosen in a menu is remembered and started when the scene
/// starts; with no academy scene running, the calls only remember it.
/// </summary>
public class levelDAManager : MonoBehaviour
{
	public static levelDAManager currentLevelMan;
	static int currentLevel;

	/// <summary>
	/// The level objects, in the order of the academy's GameLevels.
	/// </summary>
	public GameObject[] levels;
	public GameObject gameMenu;

	void Awake()
	{
		currentLevelMan = this;
	}

	void Start()
	{
		StartLevel();
	}

	void OnDestroy()
	{
		if (currentLevelMan == this)
			currentLevelMan = null;
	}

	void StartLevel()
	{
		foreach (GameObject level in levels)
			level.SetActiveRecursively(false);
		levels[currentLevel].SetActiveRecursively(true);
	}

	public static void hideGameMenu()
	{
		if (currentLevelMan != null && currentLevelMan.gameMenu != null)
			currentLevelMan.gameMenu.SetActiveRecursively(false);
	}

	public static void restartCurrentLevel()
	{
		if (currentLevelMan != null)
			currentLevelMan.StartLevel();
	}

	public static void gotoLevel(int level)
	{
		currentLevel = level;
		restartCurrentLevel();
	}
}
