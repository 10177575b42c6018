/*
 * Adds pacing on top of AdManager, with ShowInterstitialOrVideo deciding whether an ad is shown at
 * all and then alternating between Unity Ads video and AdMob interstitials. The first call in each
 * run, calls while ads are disabled, and calls before nextInterstitialTime skip the ad and run the
 * callback straight away. adCount cycles through 0 to 3, and 0 picks the Unity path, which may
 * show a discount promo instead. Ads are disabled once achievements load and the Ad Free
 * achievement is completed.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class MyAdManager : AdManager
{
    private static int adCount;
    private static float nextInterstitialTime;
	/// <summary>
	/// Seconds that must pass after a shown ad before the next one.
	/// </summary>
	private const float adDelay = 150f;
	private float nextCheck;

    protected override void Awake()
    {
        // Registered before Init, so Init's banner and interstitial requests see adsDisabled as it
        // stands before achievements have loaded.
        Achievements.AchievementsManager.onAchivementsLoaded.AddListener(() =>
        {
            AdManager.adsDisabled = Achievements.AchievementsManager.GetAchievement("Ad Free").completed;
            Debug.Log("Ads disabled: " + AdManager.adsDisabled);
        });
        Init();
    }

    public override void Init()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        nextInterstitialTime = Time.time;
        AdManager.RequestBanner();
        AdManager.RequestInterstitial();
        Debug.Log("Ads initialised");
        Debug.Log("Ads version: " + Advertisement.version);
    }

    void Update()
	{
		if (Time.time < nextCheck)
		{
			return;
		}

		nextCheck = Time.time + 1f;
	}

	public static void ResetNextAdTime()
	{
		nextInterstitialTime = Time.time + adDelay;
	}

	public static void VideoReward(object sender, Reward args)
	{
	}

	/// <summary>
	/// The rewarded flag picks between the two placement IDs; if that placement is not ready
	/// nothing is shown and the callback is never called.
	/// </summary>
	public static void ShowVideoAd(bool rewarded = false, Action<ShowResult> callback = null)
	{
		if (Advertisement.IsReady(rewarded ? "rewardedVideo" : "video"))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = (result) =>
			{
				if (callback != null)
				{
					callback(result);
				}
			};
			Advertisement.Show(rewarded ? "rewardedVideo" : "video", options);
		}
	}
    private static bool firstCheck = true;

    public static void ShowInterstitialOrVideo(Action callback)
    {
        if (adsDisabled) { if (callback != null) { callback(); } return; }

        if (firstCheck)
        {
            firstCheck = false;
            if (callback != null) { callback(); }
            return;
        }

		if (Time.time < nextInterstitialTime)
		{
			Debug.Log( string.Format("Next ad in {0}", nextInterstitialTime - Time.time));
			if (callback != null) { callback(); }
			return;
		}

		// Mathf.Repeat wraps the count into 0 to 3, so across four calls that get this far the
		// order is one Unity video, then three AdMob attempts. The count moves on after an attempt
		// whether or not the ad was ready.
		adCount = (int)Mathf.Repeat(adCount, 4);
		if (adCount == 0)
		{
			ShowUnityVideo(callback);
		}
		else
		{
			ShowAdMobInterstitial(callback);
		}
	}

	private static void ShowAdMobInterstitial(Action callback)
	{
		Debug.Log( string.Format("AdCount {0} {1}", adCount, "AdMob"));
		if (interstitialReady)
		{
			adCount++;
			nextInterstitialTime = Time.time + adDelay;
			// The caller resumes one second after the interstitial closes; if no ad was loaded, a
			// new load is requested and the callback runs at once.
			MyAdManager.DisplayInterstitial((result) =>
			{
				JacobGames.SuperInvoke.SuperInvoke.Run(1f, () =>
				{
					if (callback != null) { callback(); }
				});
			});
		}
		else
		{
			RequestInterstitial();
			adCount++;
			if (callback != null) { callback(); }
		}
	}

	private static void ShowUnityVideo(Action callback)
	{
		Debug.Log("ShowUnityVideo");
		// A promo replaces the video without advancing adCount or the ad timer, so the next call
		// that gets past the timer tries the Unity path again.
		if (ShowDiscountAdsPromo())
		{
			JacobGames.SuperInvoke.SuperInvoke.Run(1f, () =>
			{
				if (callback != null) { callback(); }
			});
			return;
		}

		Debug.Log("Show video ad");
		Debug.Log( string.Format("AdCount {0} {1}", adCount, "Unity"));
		if (Advertisement.IsReady("video"))
		{
			adCount++;
			nextInterstitialTime = Time.time + adDelay;
			ShowVideoAd(false, (result) =>
			{
				JacobGames.SuperInvoke.SuperInvoke.Run(1f, () =>
				{
					if (callback != null){ callback(); }
				});
			});
		}
		else
		{
			adCount++;
			if (callback != null){ callback(); }
		}

	}

	/// <summary>
	/// The promo is considered only for players without Ad Free who have at least 10 sessions, and
	/// the session count is reset once it is shown.
	/// </summary>
	private static bool ShowDiscountAdsPromo()
	{
		if (Achievements.AchievementsManager.GetAchievement("Ad Free").completed)
		{
			return false;
		}

		if (SessionCounter.GetSessionCount() < 10) {return false;}

		if (IAPPromo.ShowPromo("discountRemoveAdsPromo"))
		{
			Debug.Log("Show Promo");
			SessionCounter.ResetSessionCount();
			return true;
		}
		return false;
	}

	public void ShowPromo()
	{
		Debug.Log("Show promo");
		Advertisement.Show("discountRemoveAdsPromo");
	}

	public void ShowUnityAd()
	{
		ShowUnityVideo(null);
	}
}
