// Stand-in for Prime31's Facebook plug-in for Android (FacebookAndroid): never logged in unless a test calls SetLoggedIn.
using System.Collections.Generic;

public static class FacebookAndroid
{
	// What the scripts asked of the plug-in, in order (for tests).
	public static List<string> Calls = new List<string>();

	static bool loggedIn;

	// Host/test call, not the plug-in's: logs in or out; logging in raises FacebookManager.sessionOpenedEvent.
	public static void SetLoggedIn(bool value)
	{
		bool opened = value && !loggedIn;
		loggedIn = value;
		if (opened)
			FacebookManager.RaiseSessionOpened();
	}

	public static void init(bool printKeyHash)
	{
		Calls.Add("init");
	}

	public static bool isSessionValid()
	{
		return loggedIn;
	}

	// No Facebook to reach: the login fails.
	public static void loginWithPublishPermissions(string[] permissions)
	{
		Calls.Add("loginWithPublishPermissions " + string.Join(",", permissions));
		FacebookManager.RaiseLoginFailed("Facebook is not available");
	}

	public static void logout()
	{
		Calls.Add("logout");
		loggedIn = false;
	}
}
