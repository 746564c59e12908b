// Stand-in for the Unity engine (UnityEngine): Debug, logging to the console and to Host.Log.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		static void Write(string line)
		{
			Host.Log.Add(line);
			Console.WriteLine(line);
		}

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Write(Text(message)); }
		public static void LogWarning(object message) { Write("Warning: " + Text(message)); }
		public static void LogError(object message) { Write("Error: " + Text(message)); }
		public static void LogException(Exception exception) { Write("Error: " + exception); }
	}
}
