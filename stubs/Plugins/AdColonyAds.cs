// Stand-in for the AdColony SDK (AdColony.Ads): records the calls; no ad network is reached, so no ad ever arrives.
using System;
using System.Collections.Generic;

namespace AdColony
{
	public static class Ads
	{
		// What the scripts asked of the SDK, in order (for tests).
		public static List<string> Calls = new List<string>();

		public static event Action<List<Zone>> OnConfigurationCompleted;
		public static event Action<InterstitialAd> OnOpened;
		public static event Action<InterstitialAd> OnClosed;
		public static event Action<InterstitialAd> OnRequestInterstitial;
		public static event Action<InterstitialAd> OnExpiring;
		public static event Action<string, bool, string, int> OnRewardGranted;

		public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
		{
			Calls.Add("Configure " + appId + " " + string.Join(",", zoneIds));
		}

		public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
		{
			Calls.Add("RequestInterstitialAd " + zoneId);
		}

		public static void ShowAd(InterstitialAd ad)
		{
			Calls.Add("ShowAd");
		}
	}
}
