// Stand-in for Prime31's ResultLogger utility: writes a result to the log.
using UnityEngine;

public static class ResultLogger
{
	public static void logObject(object result)
	{
		Debug.Log(result);
	}
}
