/*
 * Base component that finds the banner, interstitial and rewarded-video implementations on its own
 * GameObject and exposes each one only while that component is enabled.
 */
using UnityEngine;

namespace DorlaVia.Adverts
{
    public abstract class AAdverts : MonoBehaviour
    {
        protected IBannerAds _banner;
        protected IInterstitialAds _interstitial;
        protected IRewardedVideoAds _rewardedVideo;

        protected MonoBehaviour _bannerMB;
        protected MonoBehaviour _interstitialMB;
        protected MonoBehaviour _rewardedVideoMB;

        public bool SetDontDestroyOnLoad = true;

        /// <summary>
        /// Returns null when the component is missing or disabled, so turning off one ad type's
        /// component hides it from every caller.
        /// </summary>
        public IBannerAds Banner { get { return _bannerMB != null && _bannerMB.enabled ? _banner : null; } }
        public IInterstitialAds Interstitial { get { return _interstitialMB != null && _interstitialMB.enabled ? _interstitial : null; } }
        public IRewardedVideoAds RewardedVideo { get { return _rewardedVideoMB != null && _rewardedVideoMB.enabled ? _rewardedVideo : null; } }

        protected virtual void Awake()
        {
            _banner = GetComponent<IBannerAds>();
            _interstitial = GetComponent<IInterstitialAds>();
            _rewardedVideo = GetComponent<IRewardedVideoAds>();

            // The casts give access to enabled; an implementation that is not a MonoBehaviour
            // leaves its field null, so its property always returns null.
            _bannerMB = _banner as MonoBehaviour;
            _interstitialMB = _interstitial as MonoBehaviour;
            _rewardedVideoMB = _rewardedVideo as MonoBehaviour;

            if( SetDontDestroyOnLoad )
            {
                // Keeps the object alive across scene loads unless SetDontDestroyOnLoad is cleared
                // before Awake runs.
                DontDestroyOnLoad( this );
            }
        }

        protected virtual void OnDestroy()
        {
            _banner = null;
            _interstitial = null;
            _rewardedVideo = null;

            _bannerMB = null;
            _interstitialMB = null;
            _rewardedVideoMB = null;
        }
    }
}
