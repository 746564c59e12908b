// Stand-in for Prime31's Facebook plug-in (Facebook): records the requests; without a session they fail, with one they wait unanswered.
using System;
using System.Collections.Generic;

public class Facebook
{
	public static Facebook instance { get; } = new Facebook();

	// What the scripts asked of the service, in order (for tests).
	public static List<string> Calls = new List<string>();

	public void graphRequest(string graphPath, Action<string, object> completionHandler)
	{
		Calls.Add("graphRequest " + graphPath);
		Answer(completionHandler);
	}

	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		Calls.Add("postImage " + message);
		Answer(completionHandler);
	}

	static void Answer(Action<string, object> completionHandler)
	{
		if (!FacebookAndroid.isSessionValid() && completionHandler != null)
			completionHandler("Facebook session is not valid", null);
	}
}
