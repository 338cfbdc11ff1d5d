// Plain stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): the types the SDK files in src
// name and the interstitial ad the ad system shows. No network: a load succeeds at once and showing
// a loaded ad only records it in InterstitialAd.ShownCount.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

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

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>Event data of a loaded custom native template ad (nothing reads it here).</summary>
    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class InterstitialAd
    {
        /// <summary>How many loaded ads Show() has displayed since the last ResetRecord().</summary>
        public static int ShownCount { get; private set; }

        public static void ResetRecord()
        {
            ShownCount = 0;
        }

        private readonly string m_adUnitId;
        private bool m_loaded;
        private bool m_destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            m_adUnitId = adUnitId;
        }

        /// <summary>Loads at once and raises OnAdLoaded; a destroyed ad fails with OnAdFailedToLoad.</summary>
        public void LoadAd(AdRequest request)
        {
            if (m_destroyed)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Ad " + m_adUnitId + " was destroyed" });
                return;
            }
            m_loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return m_loaded;
        }

        /// <summary>A loaded ad is counted in ShownCount, used up, and closed at once (OnAdClosed).</summary>
        public void Show()
        {
            if (!m_loaded)
            {
                return;
            }
            m_loaded = false;
            ShownCount++;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            m_loaded = false;
            m_destroyed = true;
        }
    }
}
