// Stand-in for Prime31's Twitter plug-in for Android (TwitterAndroid): never logged in unless a test calls SetLoggedIn; logged in, a request gets the reply a test gave its path.
using System.Collections.Generic;
using UnityEngine;

public static class TwitterAndroid
{
	// What the scripts asked of the plug-in, in order (for tests).
	public static List<string> Calls = new List<string>();

	// Host/test data, not the plug-in's: what a request path answers while logged in.
	public static Dictionary<string, object> Replies = new Dictionary<string, object>();

	// The image of the last status posted while logged in (for tests).
	public static byte[] PostedImage;

	static bool loggedIn;

	static TwitterAndroid()
	{
		Host.Resetting += () =>
		{
			Calls.Clear();
			Replies.Clear();
			PostedImage = null;
			loggedIn = false;
		};
	}

	// Host/test call, not the plug-in's: logs in or out; logging in raises TwitterManager.loginSucceededEvent.
	public static void SetLoggedIn(bool value)
	{
		bool opened = value && !loggedIn;
		loggedIn = value;
		if (opened)
			TwitterManager.RaiseLoginSucceeded(string.Empty);
	}

	public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
	{
		Calls.Add("init");
	}

	public static bool isLoggedIn()
	{
		return loggedIn;
	}

	public static void logout()
	{
		Calls.Add("logout");
		loggedIn = false;
	}

	// Logged in, a path a test gave a reply answers through TwitterManager.requestDidFinishEvent.
	public static void performRequest(string methodType, string path, Dictionary<string, string> parameters)
	{
		Calls.Add("performRequest " + methodType + " " + path);
		object reply;
		if (loggedIn && Replies.TryGetValue(path, out reply))
			TwitterManager.RaiseRequestDidFinish(reply);
	}

	public static void postStatusUpdate(string status, byte[] image)
	{
		Calls.Add("postStatusUpdate " + status);
		if (loggedIn)
			PostedImage = image;
	}

	// The login dialog waits for the user: a test ends it with SetLoggedIn.
	public static void showLoginDialog(bool useExternalBrowserForAuthentication)
	{
		Calls.Add("showLoginDialog");
	}
}
