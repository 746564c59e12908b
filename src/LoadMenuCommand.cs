using UnityEngine;

/// <summary>
/// Loads menuScene; with addToStack it goes on the Manager's stack, so going back returns to the
/// scene it was done from.
/// </summary>
public class LoadMenuCommand : Command
{
	public string menuScene;
	public bool addToStack = true;
	[HideInInspector]
	public string previousScene;

	public override void Do()
	{
		Open(Application.loadedLevelName);
	}

	protected void Open(string backScene)
	{
		previousScene = backScene;
		if (addToStack && Manager.Instance != null)
			Manager.Instance.AddCommand(this);
		Application.LoadLevel(menuScene);
	}

	public static void Load(string menuScene)
	{
		LoadMenuCommand command = new LoadMenuCommand();
		command.menuScene = menuScene;
		command.Do();
	}
}
