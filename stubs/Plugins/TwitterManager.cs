// Stand-in for Prime31's Twitter event hub (TwitterManager): the static events the scripts subscribe to.
using System;

public static class TwitterManager
{
	public static event Action<string> loginSucceededEvent;
	public static event Action<object> requestDidFinishEvent;

	internal static void RaiseLoginSucceeded(string username)
	{
		if (loginSucceededEvent != null)
			loginSucceededEvent(username);
	}
}
