/*
 * Chooses which ad network plays a video when ShowAd is called: a ready Unity Ads placement comes
 * first, then a cached AdColony interstitial, then ShowTJVideoAd.instance. Start initializes Unity
 * Ads and configures AdColony. The configuration callback then requests the first interstitial,
 * which OnRequestInterstitial stores in _ad. _ad is the shared state: expiry and reward callbacks
 * request a replacement, and a granted reward also clears it. Awake makes the component a global
 * Instance that survives scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last AdManager to wake replaces any earlier one.
    /// </summary>
    public static AdManager Instance;

    /// <summary>
    /// Filled asynchronously by OnRequestInterstitial. It is null before the first request returns
    /// and after a reward is granted.
    /// </summary>
    private AdColony.InterstitialAd _ad;

    private string placementId = "rewardedVideo";
    private string UnityAdGameId = "YOUR_UNITY_ADS_GAME_ID";

    private string AdColonyAppID = "YOUR_ADCOLONY_APP_ID";
    private string AdColonyZoneId = "YOUR_ADCOLONY_ZONE_ID";

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // The isInitialized check stops a second initialize when Start runs again. The false
        // argument turns off Unity Ads test mode.
        if (UnityEngine.Advertisements.Advertisement.isSupported && !UnityEngine.Advertisements.Advertisement.isInitialized)
        {
            UnityEngine.Advertisements.Advertisement.Initialize(UnityAdGameId, false);//Initialize Unity Ads.
        }

        // These static handlers are attached before Configure so the completion callback, which
        // issues the first RequestAd, reaches this object.
        AdColony.Ads.OnConfigurationCompleted += OnConfiguration;
        AdColony.Ads.OnOpened += OnOpened;
        AdColony.Ads.OnClosed += OnClosed;
        AdColony.Ads.OnRequestInterstitial += OnRequestInterstitial;
        AdColony.Ads.OnExpiring += OnExpiring;
        AdColony.Ads.OnRewardGranted += OnRewardGranted;

        AdColony.AppOptions appOptions = new AdColony.AppOptions();
        appOptions.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationLandscape;

        string[] zoneArray = new string[] { AdColonyZoneId };

        AdColony.Ads.Configure(AdColonyAppID, appOptions, zoneArray);

        Debug.Log(string.Format("appoptions {0} zoneId {1} appid {2}", appOptions.ToJsonString(), zoneArray[0], AdColonyAppID));
    }


    /// <summary>
    /// The events are static and would keep calling this object after it is destroyed, so every
    /// handler added in Start is removed here.
    /// </summary>
    void OnDestroy()
    {
        AdColony.Ads.OnConfigurationCompleted -= OnConfiguration;

        AdColony.Ads.OnOpened -= OnOpened;
        AdColony.Ads.OnClosed -= OnClosed;
        AdColony.Ads.OnRequestInterstitial -= OnRequestInterstitial;
        AdColony.Ads.OnExpiring -= OnExpiring;
        AdColony.Ads.OnRewardGranted -= OnRewardGranted;
    }

    public void ShowAd()
    {
        // Networks are tried in a fixed priority order, and each call shows at most one ad.
        if (UnityEngine.Advertisements.Advertisement.IsReady(placementId))
        {
            ShowUnityAd();
        }
        else if (_ad != null && !_ad.Expired)
        {
            PlayAdColonyAd();
        }
        else
        {
            ShowTJVideoAd.instance.ShowTapJoyVideoAd();
        }

        // The cache is refilled whenever it is empty or stale, whichever branch ran. Playing an
        // AdColony ad leaves _ad set; only OnRewardGranted clears it.
        if (_ad == null || _ad.Expired)
        {
            RequestAd();
        }
    }
    private void ShowUnityAd()
    {
        UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions();
        options.resultCallback = UnityAdCallback;
        UnityEngine.Advertisements.Advertisement.Show(placementId, options);
    }

    void UnityAdCallback(UnityEngine.Advertisements.ShowResult result)
    {
        Debug.Log("UnityAdCallback : " + result.ToString());

        // Failed and Skipped return early. Only Finished reaches the break.
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Failed:
            case UnityEngine.Advertisements.ShowResult.Skipped:
                return;
            case UnityEngine.Advertisements.ShowResult.Finished:
                {

                }
                break;
        }
    }

    public void PlayAdColonyAd()
    {
        Debug.Log("Play AdColonyAd");

        // Calling this directly before any request has returned does nothing.
        if (_ad != null)
        {
            AdColony.Ads.ShowAd(_ad);
        }
    }
    void RequestAd()
    {
        AdColony.AdOptions opt = new AdColony.AdOptions();

        // No popup is shown before or after the video.
        opt.ShowPrePopup = false;
        opt.ShowPostPopup = false;

        AdColony.Ads.RequestInterstitialAd(AdColonyZoneId, opt);
    }

    // Configuration Callbacks

    public void OnConfiguration(List<AdColony.Zone> zones)
    {
        Debug.Log("AdColony : OnConfiguration : " + LitJson.JsonMapper.ToJson(zones));

        RequestAd();
    }

    public void OnOpened(AdColony.InterstitialAd ad)
    {
        Debug.Log("AdColony : OnOpened");
    }

    public void OnClosed(AdColony.InterstitialAd ad)
    {
        Debug.Log("AdColony : OnClosed");
    }

    void OnRequestInterstitial(AdColony.InterstitialAd ad)
    {
        // Store the ad object for playing later

        Debug.Log("AdColony : OnRequestInterstitial");
        _ad = ad;
    }

    /// <summary>
    /// The expiring ad stays in _ad until the replacement arrives, and ShowAd skips it through its
    /// Expired check.
    /// </summary>
    void OnExpiring(AdColony.InterstitialAd ad)
    {
        Debug.Log("AdColony : OnExpiring ");

        RequestAd();
    }

    public void OnRewardGranted(string zoneId, bool success, string name, int amount)
    {
        Debug.Log("AdColony OnRewardGranted with success: " + success);

        // Clearing the cache makes ShowAd skip AdColony until OnRequestInterstitial delivers a new
        // ad.
        _ad = null;

        RequestAd();
    }

}
