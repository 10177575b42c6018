/*
 * Wraps the Google Mobile Ads banner and interstitial in static members, so callers can request,
 * show and hide ads without holding an instance. The adsDisabled flag gates the request and show
 * calls, and setting it hides or re-shows any existing banner at once. An interstitial must be
 * requested and finish loading before DisplayInterstitial can show it. The caller's callback is
 * kept in shared static state and is answered either at once with notReady or with Shown when the
 * ad closes, after which the ad is destroyed, so another request is needed before the next show.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class AdManager : Singleton<AdManager> 
{
    public enum InterstitialResult
    {
        notReady,
        Shown,
    }

    private static string bannerID = "YOUR_ADMOB_BANNER_UNIT_ID";
    private static string interstitialID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";


    public static BannerView bannerView;
    public static InterstitialAd interstitial;
    public static RewardBasedVideoAd rewardBasedVideo;
    private static Action<InterstitialResult> interstitialCallback;
    private static EventHandler<EventArgs> rewardedVideoLoadedCallback;
    private static EventHandler<AdFailedToLoadEventArgs> rewardedVideoLoadFailedCallback;
    private static EventHandler<Reward> videoWatched;


    /// <summary>
    /// Setting true hides any existing banner; setting false goes through ShowBanner, which acts
    /// only if RequestBanner has already created a banner.
    /// </summary>
    public static bool adsDisabled
    {
        get
        {
            return _adsDisabled;
        }
        set
        {
            _adsDisabled = value;
            if (value)
            {
                HideBanner();
            }
            else
            {
                ShowBanner();
            }
        }
    }

    private static bool _adsDisabled;

    public virtual void Init()
    {

    }

    public static void RequestBanner()
    {
        // While disabled no banner is created, so a later ShowBanner finds bannerView null until
        // RequestBanner runs again with ads enabled.
        if (adsDisabled) { return; }

        bannerView = new BannerView(bannerID, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.OnAdFailedToLoad += OnAdFailedToLoad;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    public static void RequestInterstitial()
    {
        if (adsDisabled) { return; }

        interstitial = new InterstitialAd(interstitialID);
        interstitial.OnAdFailedToLoad += OnAdFailedToLoad;

        AdRequest request = new AdRequest.Builder().Build();

        interstitial.LoadAd(request);
    }

    private static void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
    }

    public static void DisplayInterstitial(Action<InterstitialResult> callback = null)
    {
        // The callback is stored before the checks, so Interstitial_AdClosed reports Shown to
        // whichever callback was passed most recently.
        interstitialCallback = callback;

        if (adsDisabled)
        {
            if (callback != null) { callback(InterstitialResult.notReady); }
            return;
        }

        if (!interstitial.IsLoaded())
        {
            if (callback != null) { callback(InterstitialResult.notReady); }
            return;
        }

        interstitial.OnAdClosed += Interstitial_AdClosed;
        interstitial.Show();
    }

    private static void Interstitial_AdClosed(object sender, EventArgs e)
    {
        if (interstitialCallback != null) { interstitialCallback(InterstitialResult.Shown); }
        // Once closed, the ad is destroyed, so RequestInterstitial has to build and load a new one
        // before the next show.
        interstitial.Destroy();
    }

    public static bool interstitialReady
    {
        get
        {
            // True only after RequestInterstitial has run and its ad has finished loading.
            return (interstitial != null && interstitial.IsLoaded());
        }
    }

    public static void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    public static void ShowBanner()
    {
        if (adsDisabled)
        {
            return;
        }

        if (bannerView != null)
        {
            bannerView.Show();
        }
    }
}
