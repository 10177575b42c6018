// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): an ad service whose ads load at once and close at once.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    // Holds OnAdFailedToLoad handlers whatever their argument type (AdFailedToLoadEventArgs is the project's own);
    // ads here never fail to load, so it is never raised.
    public sealed class AdFailedHandlers
    {
        readonly List<Delegate> handlers = new List<Delegate>();

        public static AdFailedHandlers operator +(AdFailedHandlers h, Delegate handler)
        {
            h = h ?? new AdFailedHandlers();
            h.handlers.Add(handler);
            return h;
        }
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

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        public AdFailedHandlers OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLoaded;
        public bool Loaded { get; private set; }
        public bool Visible { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request)
        {
            Loaded = Visible = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show() { Visible = Loaded; }
        public void Hide() { Visible = false; }
    }

    // A full-screen ad: loads at once; Show closes it at once.
    public abstract class FullScreenAd
    {
        public AdFailedHandlers OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        bool loaded;

        protected void Load()
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Watched();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Watched() { }

        public void Destroy() { loaded = false; }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { Load(); }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public event EventHandler<Reward> OnAdRewarded;

        protected override void Watched() { OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 }); }
    }
}
