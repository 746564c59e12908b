// Stand-in for the Tapjoy video ad wrapper (ShowTJVideoAd): records the request; no video is ever available.
using System.Collections.Generic;

public class ShowTJVideoAd
{
	public static ShowTJVideoAd instance = new ShowTJVideoAd();

	// What the scripts asked for, in order (for tests).
	public static List<string> Calls = new List<string>();
	static ShowTJVideoAd()
	{
		UnityEngine.Host.Resetting += () => Calls.Clear();
	}

	public void ShowTapJoyVideoAd()
	{
		Calls.Add("ShowTapJoyVideoAd");
	}
}
