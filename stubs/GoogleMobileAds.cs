// Stand-in for the AdMob network: nothing is fetched; an ad with a non-empty ad unit id loads at
// once, one with an empty id fails. Shows and banner changes are printed.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;
        private bool destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = !destroyed && !string.IsNullOrEmpty(adUnitId);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
                Console.WriteLine("AdMob shows interstitial " + adUnitId);
            loaded = false;
        }

        public void Destroy()
        {
            Console.WriteLine("AdMob interstitial destroyed");
            destroyed = true;
            loaded = false;
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView
    {
        private readonly string adUnitId;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        /// <summary>
        /// The opening, closed and leaving-application events are never raised by this stub.
        /// </summary>
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        /// <summary>
        /// Loading never shows the banner here, though AdMob's banner appears by itself once
        /// loaded; only Show prints it.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(adUnitId))
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
            else
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            Console.WriteLine("AdMob banner " + adUnitId + " shown");
        }

        public void Hide()
        {
            Console.WriteLine("AdMob banner " + adUnitId + " hidden");
        }
    }
}
