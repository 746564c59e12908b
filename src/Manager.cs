using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's start object, kept across scenes: writes the default and server settings, keeps the
/// stack of menu commands for going back, and shows the loading overlay while any reason is open.
/// </summary>
public class Manager : MonoBehaviour
{
	public static Manager Instance { get; private set; }

	/// <summary>
	/// A release build logs less.
	/// </summary>
	public bool Release;

	/// <summary>
	/// Text file in Resources with "name=value" lines, written into the current profile's prefs.
	/// </summary>
	public string settingsFile = "Settings";

	List<LoadMenuCommand> commands = new List<LoadMenuCommand>();
	// Each reason counts once: showing it again while it is shown changes nothing.
	HashSet<string> loadingReasons = new HashSet<string>();

	void Awake()
	{
		// The first Manager stays; one built again by a scene loaded later is dropped.
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		DataInit.SetDefaultPrefs();

		TextAsset settings = Resources.Load(settingsFile) as TextAsset;
		foreach (string line in settings.text.Split('\n'))
		{
			int index = line.IndexOf('=');
			if (index > 0)
				PlayerPrefsWrapper.SetString(line.Substring(0, index).Trim(), line.Substring(index + 1).Trim());
		}
		PlayerPrefsWrapper.Save();
	}

	public void AddCommand(LoadMenuCommand command)
	{
		commands.Add(command);
	}

	/// <summary>
	/// Drops the last command and goes back to the scene it was done from.
	/// </summary>
	public void DoPopLastCommand()
	{
		if (commands.Count == 0)
			return;
		LoadMenuCommand last = commands[commands.Count - 1];
		commands.RemoveAt(commands.Count - 1);
		Application.LoadLevel(last.previousScene);
	}

	/// <summary>
	/// Drops the commands done after the last one that loaded sceneName; all of them when none did.
	/// </summary>
	public void RemoveAllCommandsAfterScene(string sceneName)
	{
		int index = commands.FindLastIndex(command => command.menuScene == sceneName);
		commands.RemoveRange(index + 1, commands.Count - index - 1);
	}

	/// <summary>
	/// Opens a loading reason; the flags of the callers' form are taken, the plain overlay has no variants.
	/// </summary>
	public void ShowLoading(string key, bool flag1 = false, bool flag2 = false, bool flag3 = false)
	{
		loadingReasons.Add(key);
	}

	public void HideLoading(string key)
	{
		loadingReasons.Remove(key);
	}

	void OnGUI()
	{
		if (loadingReasons.Count > 0)
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), Language.Get("Loading"));
	}
}
