/*
 * Checks ad setup through the test host: AdConfig takes its PlayAdOnce switch from the server's
 * link list, and AdManager picks among Unity Ads, an AdColony interstitial and Tapjoy. Each
 * network's calls are recorded, and the assertions read them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// AdManager choosing an ad network, and AdConfig reading its switch from the server's links.
/// </summary>
public class AdTests : ServerTest
{
	[Fact]
	public void AdConfigReadsPlayAdOnceFromTheLinks()
	{
		server.Links["PlayAdOnce"] = new List<string> { "true" };
		AdConfig.PlayAdOnce = false;
		StartGame("Sam");
		new GameObject("AdConfig").AddComponent<AdConfig>();
		WaitFor(() => AdConfig.PlayAdOnce);
	}

	[Fact]
	public void AdManagerTakesUnityAdsThenAFreshAdColonyAdThenTapjoy()
	{
		new GameObject("Ads").AddComponent<AdManager>();
		Host.Frame();
		Assert.Contains("Initialize YOUR_UNITY_ADS_GAME_ID", Advertisement.Calls);
		Assert.Equal("RequestInterstitialAd YOUR_ADCOLONY_ZONE_ID", AdColony.Ads.Calls.Last());

		// Nothing is ready yet, so the first ShowAd falls to Tapjoy.
		AdManager.Instance.ShowAd();
		Assert.Single(ShowTJVideoAd.Calls);
		AdColony.Ads.Deliver(30f);
		AdManager.Instance.ShowAd();
		Assert.Equal("ShowAd", AdColony.Ads.Calls.Last());
		Advertisement.Ready.Add("rewardedVideo");
		AdManager.Instance.ShowAd();
		Assert.Contains("Show rewardedVideo", Advertisement.Calls);
		Assert.True(Logged("UnityAdCallback : Finished"));
		Assert.Single(AdColony.Ads.Calls, "ShowAd");

		// After 30 s the delivered AdColony ad is no longer taken: ShowAd falls to Tapjoy again
		// and a new interstitial is requested.
		Host.Run(30f);
		AdManager.Instance.ShowAd();
		Assert.Equal(2, ShowTJVideoAd.Calls.Count);
		Assert.Equal("RequestInterstitialAd YOUR_ADCOLONY_ZONE_ID", AdColony.Ads.Calls.Last());
	}
}
