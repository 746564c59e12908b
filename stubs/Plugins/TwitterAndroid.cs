// Stand-in for Prime31's Twitter plug-in for Android (TwitterAndroid): never logged in unless a test calls SetLoggedIn.
using System.Collections.Generic;

public static class TwitterAndroid
{
	// What the scripts asked of the plug-in, in order (for tests).
	public static List<string> Calls = new List<string>();

	static bool loggedIn;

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

	// No Twitter to reach: requests get no answer.
	public static void performRequest(string methodType, string path, Dictionary<string, string> parameters)
	{
		Calls.Add("performRequest " + methodType + " " + path);
	}

	public static void postStatusUpdate(string status, byte[] image)
	{
		Calls.Add("postStatusUpdate " + status);
	}

	// No Twitter to reach: the dialog never logs in.
	public static void showLoginDialog(bool useExternalBrowserForAuthentication)
	{
		Calls.Add("showLoginDialog");
	}
}
