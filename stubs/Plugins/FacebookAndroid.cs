// Stand-in for Prime31's Facebook plug-in for Android (FacebookAndroid): never logged in unless a test calls SetLoggedIn; a login dialog ends only as a test says.
using System.Collections.Generic;
using UnityEngine;

public static class FacebookAndroid
{
	// What the scripts asked of the plug-in, in order (for tests).
	public static List<string> Calls = new List<string>();

	static bool loggedIn;

	static FacebookAndroid()
	{
		Host.Resetting += () =>
		{
			Calls.Clear();
			loggedIn = false;
		};
	}

	// Host/test call, not the plug-in's: logs in or out; logging in raises FacebookManager.sessionOpenedEvent.
	public static void SetLoggedIn(bool value)
	{
		bool opened = value && !loggedIn;
		loggedIn = value;
		if (opened)
			FacebookManager.RaiseSessionOpened();
	}

	// Host/test call, not the plug-in's: the login dialog fails; raises FacebookManager.loginFailedEvent.
	public static void FailLogin(object error)
	{
		FacebookManager.RaiseLoginFailed(error);
	}

	public static void init(bool printKeyHash)
	{
		Calls.Add("init");
	}

	public static bool isSessionValid()
	{
		return loggedIn;
	}

	// The login dialog waits for the user: a test ends it with SetLoggedIn or FailLogin.
	public static void loginWithPublishPermissions(string[] permissions)
	{
		Calls.Add("loginWithPublishPermissions " + string.Join(",", permissions));
	}

	public static void logout()
	{
		Calls.Add("logout");
		loggedIn = false;
	}
}
