// Stand-in for the game's App Engine analytics helper (AppEngineUtility): logs each event and keeps it.
using System.Collections.Generic;
using UnityEngine;

public static class AppEngineUtility
{
	public static List<string> Events = new List<string>();

	public static void logEvent(string eventName)
	{
		Debug.Log("AppEngine event: " + eventName);
		Events.Add(eventName);
	}
}
