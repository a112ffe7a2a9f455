// Stand-in for the Google Mobile Ads (AdMob) plugin: loaded ads are ready; a shown ad prints, is used up, and a reward video reports it was watched to the end.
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

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public int Width { get; private set; }
        public int Height { get; private set; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            // A loaded banner shows itself, as AdMob's does.
            Console.WriteLine("[Ads] AdMob banner '" + adUnitId + "' loaded and shown at " + position);
        }

        public void Show()
        {
            Console.WriteLine("[Ads] AdMob banner shown");
        }

        public void Hide()
        {
            Console.WriteLine("[Ads] AdMob banner hidden");
        }

        public void Destroy()
        {
            Console.WriteLine("[Ads] AdMob banner destroyed");
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        /// <summary>
        /// Here loading succeeds at once. In AdMob it finishes later and can fail, so IsLoaded
        /// stays false for a while.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("[Ads] AdMob interstitial '" + adUnitId + "' loaded");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Console.WriteLine("[Ads] AdMob interstitial shown and closed");
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd instance;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                    instance = new RewardBasedVideoAd();
                return instance;
            }
        }

        internal static void Reset()
        {
            instance = null;
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            Console.WriteLine("[Ads] AdMob reward video '" + adUnitId + "' loaded");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Here the rewarded and closed events are raised at once, in that order, on every show. In
        /// AdMob they come later, and the reward comes only if the user earns it.
        /// </summary>
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Console.WriteLine("[Ads] AdMob reward video shown: watched to the end");
            if (OnAdRewarded != null)
                OnAdRewarded(this, EventArgs.Empty);
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }
    }
}
