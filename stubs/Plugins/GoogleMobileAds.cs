// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): an ad service whose ads load at once and close at once.
using System;

namespace GoogleMobileAds.Api
{
    // Takes OnAdFailedToLoad handlers whatever their argument type (AdFailedToLoadEventArgs is the project's own);
    // ads here never fail to load, so it keeps none.
    public sealed class AdFailedHandlers
    {
        public static AdFailedHandlers operator +(AdFailedHandlers h, Delegate handler) => h ?? new AdFailedHandlers();
    }

    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs { }

    public class BannerView
    {
        public AdFailedHandlers OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { }
        public void Show() { }
        public void Hide() { }
    }

    // A full-screen ad: loads at once; Show prints it (as the Unity Ads stand-in does) and closes it at once.
    public abstract class FullScreenAd
    {
        public AdFailedHandlers OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        protected string adUnitId;
        bool loaded;

        protected void Load() { loaded = true; }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine(GetType().Name + ": " + adUnitId);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() { loaded = false; }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { Load(); }
    }

    public class RewardBasedVideoAd : FullScreenAd { }
}
