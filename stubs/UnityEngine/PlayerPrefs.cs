// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in memory and saved to a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		// Each key is saved as [kind, value]: "i" int, "f" float, "s" string.
		internal static void Load()
		{
			prefs.Clear();
			if (!File.Exists(FilePath))
				return;
			var saved = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath));
			foreach (var p in saved)
			{
				string v = p.Value[1];
				if (p.Value[0] == "i")
					prefs[p.Key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p.Value[0] == "f")
					prefs[p.Key] = float.Parse(v, CultureInfo.InvariantCulture);
				else
					prefs[p.Key] = v;
			}
		}

		public static void Save()
		{
			var saved = new Dictionary<string, string[]>();
			foreach (var p in prefs)
			{
				string kind = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				saved[p.Key] = new string[] { kind, string.Format(CultureInfo.InvariantCulture, "{0:R}", p.Value) };
			}
			File.WriteAllText(FilePath, JsonSerializer.Serialize(saved));
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}
}
