/*
 * Registers scene builders in Host.Scenes and loads MainMenu, which creates the Manager, then
 * checks the command history. Menu loads push commands that DoPopLastCommand undoes,
 * RemoveAllCommandsAfterScene trims the history, and the Manager outlives scene changes as one
 * instance. Other tests drive MainMenuButton's confirm dialog, a timed message and language-bound
 * labels through Host's controls.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The Manager, the commands, MainMenuButton and the GUIManager's dialogs.
/// </summary>
public class NavigationTests : GameTest
{
	void StartGame()
	{
		// Only the MainMenu scene creates a Manager; every other scene gets a GUIManager on a root
		// named after it.
		Host.Scenes["MainMenu"] = () => new GameObject("Manager").AddComponent<Manager>();
		foreach (string scene in new string[] { "Garage", "Academy", "Track" })
		{
			// Each lambda captures that iteration's loop variable, so each scene's root is named
			// after that scene.
			Host.Scenes[scene] = () => new GameObject(scene + "Root").AddComponent<GUIManager>();
		}
		Application.LoadLevel("MainMenu");
		Host.Frame();
	}

	[Fact]
	public void AMenuLoadedByCommandGoesBackToTheSceneBefore()
	{
		StartGame();
		Manager manager = Manager.Instance;
		// Starting the game stores these default settings, checked here.
		Assert.Equal("http://127.0.0.1:8080", PlayerPrefsWrapper.GetString("ServerUrl"));
		Assert.Equal("Joystick", PlayerPrefsWrapper.GetString("ControlType"));

		LoadMenuCommand.Load("Garage");
		Host.Frame();
		Assert.Equal("Garage", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("GarageRoot"));

		// Popping undoes the Garage load and returns to MainMenu without creating a second
		// Manager.
		Manager.Instance.DoPopLastCommand();
		Host.Frame(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Null(GameObject.Find("GarageRoot"));
		Assert.Same(manager, Manager.Instance);
		Assert.Single(Object.FindObjectsOfType(typeof(Manager)));
	}

	[Fact]
	public void CommandsAfterASceneAreDroppedAndALevelGoesBackToItsMenu()
	{
		StartGame();
		LoadMenuCommand.Load("Garage");
		Host.Frame();
		LoadLevelCommand level = new LoadLevelCommand();
		level.currentScene = "Academy";
		level.menuScene = "Track";
		level.Do();
		Host.Frame();
		LoadMenuCommand.Load("Academy");
		Host.Frame();

		// After trimming at Track, a pop leaves Academy loaded. After trimming at MainMenu, a
		// second pop also leaves Academy loaded.
		Manager.Instance.RemoveAllCommandsAfterScene("Track");
		Manager.Instance.DoPopLastCommand();
		Host.Frame();
		Assert.Equal("Academy", Application.loadedLevelName);

		Manager.Instance.RemoveAllCommandsAfterScene("MainMenu");
		Manager.Instance.DoPopLastCommand();
		Host.Frame();
		Assert.Equal("Academy", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuButtonAsksThenGoesBack()
	{
		StartGame();
		LoadMenuCommand.Load("Garage");
		Host.Frame();
		GameObject button = new GameObject("MainMenuButton");
		button.AddComponent<MainMenuButton>();
		Host.Frame();

		// A press opens the confirm dialog. "No" closes it and stays in the Garage, while "Yes"
		// returns to MainMenu and logs a PushInfo event.
		button.SendMessage("OnPress", true);
		Host.Frame();
		Assert.Contains(Host.Controls, control => control.text == Language.Get("Go Main Menu"));
		Host.Click(Language.Get("No"));
		Host.Frame(2);
		Assert.Equal("Garage", Application.loadedLevelName);
		Assert.DoesNotContain(Host.Controls, control => control.text == Language.Get("Go Main Menu"));

		button.SendMessage("OnPress", true);
		Host.Frame();
		Host.Click(Language.Get("Yes"));
		Host.Frame(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Logged("AppEngine event: PushInfo"));
	}

	[Fact]
	public void AMessageShowsForItsTimeAlsoWhilePaused()
	{
		StartGame();
		LoadMenuCommand.Load("Garage");
		Host.Frame();
		ShowMessageCommand command = new GameObject().AddComponent<ShowMessageCommand>();
		command.message = "Saved";
		command.color = Color.green;
		command.time = 2;
		command.Do();
		// Time is stopped before the message's first frame, yet it is expected to vanish once
		// Host.Run passes its 2 seconds.
		Time.timeScale = 0;
		Host.Frame();
		Assert.Contains(Host.Controls, control => control.text == "Saved");
		Host.Run(2.1f);
		Assert.DoesNotContain(Host.Controls, control => control.text == "Saved");
	}

	[Fact]
	public void TextFallsBackToItsKeyAndLabelsFollowTheLanguage()
	{
		StartGame();
		UILabelDynamic label = new GameObject("Title").AddComponent<UILabelDynamic>();
		label.TextKey = "Yes";
		// The label shows the default language's text for its key, and a key with no entry comes
		// back unchanged.
		Assert.Equal("نعم", label.text);
		Assert.Equal("No such key", Language.Get("No such key"));

		Language.SwitchLanguage(LanguageCode.EN);
		// Refresh updates labels that already exist to the newly chosen language.
		UILabelDynamic.Refresh();
		Assert.Equal("Yes", label.text);
		label.type = UILabelDynamic.Type.None;
		label.TextKey = "Go Main Menu";
		Assert.Equal("Go Main Menu", label.text);
	}
}
