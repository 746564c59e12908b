// Stand-in for the AdColony SDK (AdColony.Ads): records the calls; configuring completes at once; no ad arrives unless a test delivers one.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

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

		// Objects a reset drops get no OnDestroy: their handlers go with them.
		static Ads()
		{
			Host.Resetting += () =>
			{
				Calls.Clear();
				OnConfigurationCompleted = null;
				OnOpened = null;
				OnClosed = null;
				OnRequestInterstitial = null;
				OnExpiring = null;
				OnRewardGranted = null;
			};
		}

		// Host/test call, not the SDK's: an ad arrives for the requests made, and expires after lifetime seconds of game time.
		public static void Deliver(float lifetime)
		{
			if (OnRequestInterstitial != null)
				OnRequestInterstitial(new InterstitialAd(Time.time + lifetime));
		}

		public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
		{
			Calls.Add("Configure " + appId + " " + string.Join(",", zoneIds));
			if (OnConfigurationCompleted != null)
				OnConfigurationCompleted(zoneIds.Select(id => new Zone()).ToList());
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
