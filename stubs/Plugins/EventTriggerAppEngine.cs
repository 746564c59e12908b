// Stand-in for the game's App Engine analytics trigger (EventTriggerAppEngine): logs each push and keeps it.
using System.Collections.Generic;
using UnityEngine;

public static class EventTriggerAppEngine
{
	public static List<string> Events = new List<string>();

	public static void PushInfo()
	{
		Debug.Log("AppEngine event: PushInfo");
		Events.Add("PushInfo");
	}
}
