// Stand-in for the Unity engine (UnityEngine): Application, the player's folders, platform and level loading.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		static Application()
		{
			persistentDataPath = dataPath = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");
			Directory.CreateDirectory(dataPath);
		}

		public static string persistentDataPath { get; internal set; }
		public static string dataPath { get; internal set; }
		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }

		// Ends the scene's objects (not those kept by DontDestroyOnLoad), builds Host.Scenes[name] if known, then
		// sends OnLevelWasLoaded(index) to every script. Called during a frame, it happens at the frame's end.
		// A level's index is its place in Host.Scenes.
		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name, new List<string>(Host.Scenes.Keys).IndexOf(name));
		}

		public static void LoadLevel(int index)
		{
			List<string> names = new List<string>(Host.Scenes.Keys);
			if (index < 0 || index >= names.Count)
				Debug.LogError("Level " + index + " couldn't be loaded.");
			else
				Engine.LoadLevel(names[index], index);
		}
	}
}
