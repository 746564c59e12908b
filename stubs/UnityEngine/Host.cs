// Stand-in for the Unity engine (UnityEngine): Host, not Unity API: what a test or the example calls to play the player (reset, scenes, frames, log).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static partial class Host
	{
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static List<string> Log = new List<string>();
		public static float DeltaTime = 1f / 60f;
		// What Application.platform answers: a desktop player unless a test says otherwise.
		public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		// Raised by Reset, for the stand-ins outside the engine to drop what they hold.
		public static event Action Resetting;

		// A clean start: every object dropped without callbacks, time at 0, prefs loaded from dataPath's file.
		public static void Reset(string dataPath)
		{
			Engine.Clear();
			Resources.cache.Clear();
			Scenes.Clear();
			Log.Clear();
			Input.ResetState();
			GUI.ResetState();
			Time.clock = Time.realClock = Time.deltaTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			DeltaTime = 1f / 60f;
			Platform = RuntimePlatform.WindowsPlayer;
			Directory.CreateDirectory(dataPath);
			Application.persistentDataPath = Application.dataPath = dataPath;
			Application.loadedLevelName = "";
			Application.loadedLevel = 0;
			PlayerPrefs.Load();
			if (Resetting != null)
				Resetting();
		}

		public static void Frame(int count = 1)
		{
			for (int i = 0; i < count; i++)
				Engine.Frame(DeltaTime);
		}

		// Frames until that much game time has passed (real time while timeScale is 0).
		public static void Run(float seconds)
		{
			float passed = 0f;
			while (passed < seconds - 1e-4f)
			{
				Engine.Frame(DeltaTime);
				passed += Time.timeScale > 0f ? Time.deltaTime : DeltaTime;
			}
		}
	}
}
