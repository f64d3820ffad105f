using System.Collections.Generic;
using DorlaVia.Utils;
using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts
{
    /// <summary>
    /// Abstract base class for Ads Manager
    /// </summary>
    public abstract class AAdsManager : Singleton<AAdsManager>
    {
        #region Init

        /// <summary>
        /// Number of matches played when interstitial ad is loaded
        /// </summary>
        public int MatchesPlayedForInterstitial = 10;

        /// <summary>
        /// Flag indicating whether ads are displayed or not
        /// </summary>
        public bool HasRemoveAds;

        /// <summary>
        /// Flag indicating whether app developer is playing the game
        /// </summary>
        public bool IsDeveloper;

        /// <summary>
        /// Do not use this - it is here just for debugging. Use <see cref="ShowInterstitialIfReady"/> instead.
        /// </summary>
        public abstract bool IsInterstitialReady { get; }

        /// <summary>
        /// Do not use this - it is here just for debugging. Use <see cref="ShowRewardedVideoIfReady"/> instead.
        /// </summary>
        public abstract bool IsRewardedVideoReady { get; }

        /// <summary>
        /// Do not use this - it is here just for debugging. Use <see cref="ShowBannerIfReady"/> instead.
        /// </summary>
        public abstract bool IsBannerReady { get; }

        /// <summary>
        /// Each Show method returns whether something was shown, so callers can fall back when the
        /// ad is not ready.
        /// </summary>
        public abstract bool ShowInterstitialIfReady(string source);
        public abstract bool ShowRewardedVideoIfReady(string locationID);
        public abstract bool ShowBannerIfReady(BannerPosition position, BannerSize size = BannerSize.Normal);
        public abstract void HideBanner(BannerPosition position = BannerPosition.All);

        public abstract List<AAdverts> GetAdverts();

        /// <summary>
        /// Filters the advert providers down to those of type T; returns an empty list when none
        /// match, never null.
        /// </summary>
        public List<T> GetAdverts<T>() where T : AAdverts
        {
            var allAdverts = GetAdverts();

            var foundAdverts = new List<T>();

            for( int i = 0; i < allAdverts.Count; i++ )
            {
                // The as cast yields null for other advert types, which the check below skips.
                var advert = allAdverts[i] as T;

                if( advert != null )
                {
                    foundAdverts.Add( advert );
                }
            }

            return foundAdverts;
        }

        #endregion

        #region Signals

        private Signal<bool> _onRewardedVideoAvailabilityChangeSignal = new Signal<bool>();

        public Signal<bool> OnRewardedVideoAvailabilityChangeSignal { get { return _onRewardedVideoAvailabilityChangeSignal; } }

        protected void OnRewardedVideoAvailabilityChange( bool loaded )
        {
            _onRewardedVideoAvailabilityChangeSignal.Dispatch( loaded );
        }

        //--------------------

        private Signal<string,bool> _onRewardedVideoResultSignal = new Signal<string, bool>();

        /// <summary>
        /// param 1 - uniqueVideoID
        /// param 2 - completed
        /// </summary>
        public Signal<string, bool> OnRewardedVideoResultSignal { get { return _onRewardedVideoResultSignal; } }

        protected virtual void OnRewardedVideoWatchResult( string uniqueVideoID, bool completed )
        {
            _onRewardedVideoResultSignal.Dispatch( uniqueVideoID, completed );
        }

        //--------------------

        private Signal<bool> _onRewardedVideoPlayingChangeSignal = new Signal<bool>();

        public Signal<bool> OnRewardedVideoPlayingChangeSignal { get { return _onRewardedVideoPlayingChangeSignal; } }

        protected void OnRewardedVideoPlayingChange( bool playing )
        {
            _onRewardedVideoPlayingChangeSignal.Dispatch( playing );
        }

        //--------------------

        private Signal<bool> _onInterstitialLoadedSignal = new Signal<bool>();

        public Signal<bool> OnInterstitialLoadedSignal { get { return _onInterstitialLoadedSignal; } }

        protected void OnInterstitialLoaded( bool loaded )
        {
            _onInterstitialLoadedSignal.Dispatch( loaded );
        }

        //--------------------

        private Signal _onInterstitialClosedSignal = new Signal();

        public Signal OnInterstitialClosedSignal { get { return _onInterstitialClosedSignal; } }

        protected virtual void OnInterstitialClosed()
        {
            _onInterstitialClosedSignal.Dispatch();
        }

        //--------------------

        private Signal<bool> _onBannerVisibilityChangeSignal = new Signal<bool>();

        public Signal<bool> OnBannerVisibilityChangSignal { get { return _onBannerVisibilityChangeSignal; } }

        protected virtual void OnBannerVisibilityChange( bool visible )
        {
            _onBannerVisibilityChangeSignal.Dispatch( visible );
        }

        //--------------------

        public override void OnDestroy()
        {
            // Listeners are removed before the fields are nulled so no subscriber keeps a
            // reference to the destroyed manager.
            _onRewardedVideoAvailabilityChangeSignal.RemoveListenerAll();
            _onRewardedVideoResultSignal.RemoveListenerAll();
            _onRewardedVideoPlayingChangeSignal.RemoveListenerAll();
            _onInterstitialLoadedSignal.RemoveListenerAll();
            _onInterstitialClosedSignal.RemoveListenerAll();
            _onBannerVisibilityChangeSignal.RemoveListenerAll();

            // Any dispatch through these signals after destruction will throw a null reference.
            _onRewardedVideoAvailabilityChangeSignal = null;
            _onRewardedVideoResultSignal = null;
            _onRewardedVideoPlayingChangeSignal = null;
            _onInterstitialLoadedSignal = null;
            _onInterstitialClosedSignal = null;
            _onBannerVisibilityChangeSignal = null;

            base.OnDestroy();
        }

        #endregion

        /// <summary>
        /// To prevent the user from watching the same rewarded video multiple times (could be abused).
        /// </summary>
        public virtual bool IsRewardedVideoTurnedOff { get { return false; } }

        /// <summary>
        /// Re-broadcasts the current readiness to listeners, e.g. so UI that subscribed late can
        /// sync.
        /// </summary>
        public void UpdateRewardedVideoAvailability()
        {
            OnRewardedVideoAvailabilityChangeSignal.Dispatch( IsRewardedVideoReady );
        }
    }
}
