// Stand-in for Prime31's Facebook event hub (FacebookManager): the static events the scripts subscribe to.
using System;

public static class FacebookManager
{
	public static event Action sessionOpenedEvent;
	public static event Action<object> loginFailedEvent;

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
