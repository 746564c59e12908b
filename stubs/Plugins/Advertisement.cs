// Stand-in for Unity Ads (UnityEngine.Advertisements.Advertisement): initializes, but no ad is ever ready; a show fails.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		// What the scripts asked of Unity Ads, in order (for tests).
		public static List<string> Calls = new List<string>();

		public static bool isSupported { get { return true; } }

		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode)
		{
			Calls.Add("Initialize " + appId);
			isInitialized = true;
		}

		public static bool IsReady(string placementId)
		{
			return false;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Calls.Add("Show " + placementId);
			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback(ShowResult.Failed);
		}
	}
}
