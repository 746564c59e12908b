// Stand-in for Unity Ads (UnityEngine.Advertisements.Advertisement): initializes; no ad is ready unless a test makes one so; showing it finishes, showing another fails.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		// What the scripts asked of Unity Ads, in order (for tests).
		public static List<string> Calls = new List<string>();

		// Host/test data, not the SDK's: the placements with an ad ready to show.
		public static HashSet<string> Ready = new HashSet<string>();

		static Advertisement()
		{
			Host.Resetting += () =>
			{
				Calls.Clear();
				Ready.Clear();
				isInitialized = false;
			};
		}

		public static bool isSupported { get { return true; } }

		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode)
		{
			Calls.Add("Initialize " + appId);
			isInitialized = true;
		}

		public static bool IsReady(string placementId)
		{
			return Ready.Contains(placementId);
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Calls.Add("Show " + placementId);
			bool shown = Ready.Remove(placementId);
			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback(shown ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
