// Stand-in for Prime31's Facebook plug-in (Facebook): records the requests; without a session they fail; with one a post succeeds and a graph path gets the reply a test gave it, else an error.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Facebook
{
	public static Facebook instance { get; } = new Facebook();

	// What the scripts asked of the service, in order (for tests).
	public static List<string> Calls = new List<string>();

	// Host/test data, not the plug-in's: what a graph path answers while a session is open.
	public static Dictionary<string, object> GraphReplies = new Dictionary<string, object>();

	// The image of the last post that succeeded (for tests).
	public static byte[] PostedImage;

	static Facebook()
	{
		Host.Resetting += () =>
		{
			Calls.Clear();
			GraphReplies.Clear();
			PostedImage = null;
		};
	}

	public void graphRequest(string graphPath, Action<string, object> completionHandler)
	{
		Calls.Add("graphRequest " + graphPath);
		object reply;
		GraphReplies.TryGetValue(graphPath, out reply);
		Answer(completionHandler, reply, "no reply for " + graphPath);
	}

	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		Calls.Add("postImage " + message);
		if (FacebookAndroid.isSessionValid())
			PostedImage = image;
		Answer(completionHandler, "posted", null);
	}

	static void Answer(Action<string, object> completionHandler, object reply, string missing)
	{
		if (!FacebookAndroid.isSessionValid())
			completionHandler("Facebook session is not valid", null);
		else if (reply == null)
			completionHandler("Facebook: " + missing, null);
		else
			completionHandler(null, reply);
	}
}
