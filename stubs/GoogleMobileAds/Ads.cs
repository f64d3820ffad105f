// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): banner, interstitial and
// rewarded video ads. There is no ad network here: an interstitial or rewarded video that the game
// requests loads at once; one that it shows prints a line and is reported opened, watched to its
// end (a video: started, rewarded) and closed, and must be loaded again. The reward carries no
// amount: the game decides what a watched video pays. A banner never loads (OnAdFailedToLoad).
// AdPosition is one of the plugin's enums kept in src/, so a position arrives here as System.Enum.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    static class NoFill
    {
        public const string Message = "No ad available (ads stand-in)";
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, Enum position) { }

        public void LoadAd(AdRequest request) => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs(NoFill.Message));
        public void Show() { }
        public void Hide() { }
        public void Destroy() { }
        public void SetPosition(Enum position) { }
        /// <summary>Nothing is on screen, so the banner takes no height.</summary>
        public float GetHeightInPixels() => 0;
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        bool m_loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            m_loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        public bool IsLoaded() => m_loaded;
        public void Show()
        {
            if (!m_loaded) return;
            m_loaded = false;
            Debug.Log("[ads stand-in] interstitial shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
        public void Destroy() { }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd s_instance;
        static int s_generation = -1;

        /// <summary>The one shared rewarded video; a fresh one for each new world (Engine.Reset).</summary>
        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (s_instance == null || s_generation != Engine.Generation)
                {
                    s_instance = new RewardBasedVideoAd();
                    s_generation = Engine.Generation;
                }
                return s_instance;
            }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        bool m_loaded;

        RewardBasedVideoAd() { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            m_loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        public bool IsLoaded() => m_loaded;
        public void Show()
        {
            if (!m_loaded) return;
            m_loaded = false;
            Debug.Log("[ads stand-in] rewarded video watched to its end");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
