// Stand-in for Prime31's Twitter event hub (TwitterManager): the static events the scripts subscribe to.
using System;
using UnityEngine;

public static class TwitterManager
{
	public static event Action<string> loginSucceededEvent;
	public static event Action<object> requestDidFinishEvent;

	// Objects a reset drops get no OnDisable: their handlers go with them.
	static TwitterManager()
	{
		Host.Resetting += () =>
		{
			loginSucceededEvent = null;
			requestDidFinishEvent = null;
		};
	}

	internal static void RaiseLoginSucceeded(string username)
	{
		if (loginSucceededEvent != null)
			loginSucceededEvent(username);
	}

	internal static void RaiseRequestDidFinish(object response)
	{
		if (requestDidFinishEvent != null)
			requestDidFinishEvent(response);
	}
}
