using UnityEngine;

/// <summary>
/// Loads a level (menuScene); going back from it returns to currentScene.
/// </summary>
public class LoadLevelCommand : LoadMenuCommand
{
	public string currentScene;

	public override void Do()
	{
		Open(currentScene);
	}
}
