// Stand-in for Prime31's Flurry analytics plug-in (Prime31.FlurryAnalytics): records what would be sent.
using System.Collections.Generic;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		// What the scripts sent, in order (for tests): "startSession", then event names, parameters as "key=value".
		public static List<string> Calls = new List<string>();
		static FlurryAnalytics()
		{
			UnityEngine.Host.Resetting += () => Calls.Clear();
		}

		public static void startSession(string apiKey, bool enableCrashReporting)
		{
			Calls.Add("startSession");
		}

		public static void logEvent(string eventName)
		{
			Calls.Add(eventName);
		}

		public static void logEvent(string eventName, Dictionary<string, string> parameters)
		{
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, string> p in parameters)
				pairs.Add(p.Key + "=" + p.Value);
			Calls.Add(eventName + " " + string.Join(",", pairs));
		}
	}
}
