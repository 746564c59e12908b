// Stand-in for Prime31's Facebook event hub (FacebookManager): the static events the scripts subscribe to.
using System;
using UnityEngine;

public static class FacebookManager
{
	public static event Action sessionOpenedEvent;
	public static event Action<object> loginFailedEvent;

	// Objects a reset drops get no OnDisable: their handlers go with them.
	static FacebookManager()
	{
		Host.Resetting += () =>
		{
			sessionOpenedEvent = null;
			loginFailedEvent = null;
		};
	}

	internal static void RaiseSessionOpened()
	{
		if (sessionOpenedEvent != null)
			sessionOpenedEvent();
	}

	internal static void RaiseLoginFailed(object error)
	{
		if (loginFailedEvent != null)
			loginFailedEvent(error);
	}
}
