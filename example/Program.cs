/*
 * Runs a scripted play session: it resets the host into a temp folder, registers two scene
 * builders, loads the main menu, then loads the track, presses Pause, Escape and the main menu
 * button and answers Yes. After each action, Host.Frame lets the game react before Show prints
 * which HUD parts and GUI controls are visible.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part, as Unity would play it: builds the game's scenes in code, runs frames, acts as
/// the player and prints what the game showed (its log goes to the console as it runs).
/// </summary>
static class Program
{
	static void Main()
	{
		Host.Reset(Path.Combine(Path.GetTempPath(), "game-example"));
		// The menu scene holds only the Manager, which stays across scenes and keeps the stack
		// used for going back.
		Host.Scenes["MainMenu"] = () => new GameObject("Manager").AddComponent<Manager>();
		Host.Scenes["Track"] = BuildTrack;
		Application.LoadLevel("MainMenu");
		Host.Frame();
		Show("game started, server " + PlayerPrefsWrapper.GetString("ServerUrl"));

		// The Manager exists by now, so this load goes on its stack with MainMenu as the scene to
		// return to.
		LoadMenuCommand.Load("Track");
		Host.Frame();
		Show("track loaded");

		GameObject.Find("Pause").SendMessage("OnClick");
		Host.Frame();
		Show("pause pressed");

		Host.SetKey(KeyCode.Escape, true);
		Host.Frame();
		Host.SetKey(KeyCode.Escape, false);
		Show("Escape pressed");

		GameObject.Find("MainMenuButton").SendMessage("OnPress", true);
		Host.Frame();
		Show("main menu button pressed");

		Host.Click(Language.Get("Yes"));
		Host.Frame(2);
		Show("Yes answered");
	}

	static void BuildTrack()
	{
		new GameObject("MAIN");
		GameObject hud = new GameObject("HUD");
		foreach (string name in new string[] { "Speed", "Lap", "Map" })
			new GameObject(name).transform.parent = hud.transform;
		GameObject guiObject = new GameObject("GUI");
		GUIManager gui = guiObject.AddComponent<GUIManager>();
		gui.restoreObjects = new GameObject[] { hud };
		gui.pauseButton = Button("Pause", guiObject);
		gui.resumeButton = Button("Resume", guiObject);
		new GameObject("MainMenuButton").AddComponent<MainMenuButton>();
	}

	static GameObject Button(string name, GameObject target)
	{
		GameObject button = new GameObject(name);
		UIButtonMessageParam message = button.AddComponent<UIButtonMessageParam>();
		message.target = target;
		// Pause and Resume both send the same message to the GUI object.
		message.functionName = "ShowHidePauseMenu";
		return button;
	}

	static void Show(string step)
	{
		Console.WriteLine("== " + step + " (scene " + Application.loadedLevelName + ")");
		foreach (string name in new string[] { "Speed", "Lap", "Map", "Pause" })
		{
			// GameObject.Find returns only active objects, so a hidden part is not printed.
			GameObject found = GameObject.Find(name);
			if (found != null)
				Console.WriteLine("  " + name + " shown");
		}
		foreach (GUIControl control in Host.Controls)
			Console.WriteLine("  " + control);
	}
}
