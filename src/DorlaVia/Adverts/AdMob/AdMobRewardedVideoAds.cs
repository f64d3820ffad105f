/*
 * Drives the plugin's shared rewarded video object as a Unity component. Init binds to
 * RewardBasedVideoAd.Instance and attaches the event handlers, Load requests a video with the
 * shared AdMobAdverts request, and ShowIfReady plays one tagged with a caller's id. As with the
 * interstitial component, the plugin handlers only set flags and Update runs the real handling.
 * The watched id is kept until the rewarded or closed handling reports it through the watch-result
 * signal as completed or not, and while it is set no other video is shown. A loading flag blocks
 * overlapping loads and is cleared when a load succeeds or fails.
 */
using System.Collections;
using System;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Events;
using GoogleMobileAds.Api;

namespace DorlaVia.Adverts.AdMob
{
    public class AdMobRewardedVideoAds : MonoBehaviour, IRewardedVideoAds
    {
        public string AndroidUnitID;
        public string IOSUnitID;

        public bool UseTestAds;

        [Header("Loading")]
        public bool DelayedInit;
        public bool AutoPreload = true;
        public int AutoPreloadDelay = 5;
        public bool TryLoadOnFailedShowRequest = true;
        public bool TryLoadOnFalseLoadedCheck;
        public bool ReloadAfterShown = true;

        private const string _testAdUnitId = "ca-app-pub-3940256099942544/5224354917";

        public bool FailedToLoadAd { get; private set; }
        
        #region IRewardedVideoAds signals

        private Signal<bool> _onVideoLoadedChangeSignal;

        /// <summary>
        /// Created lazily like the other signals. It is dispatched with the loaded state after a
        /// load and after a close, and with false by ForceTestAds.
        /// </summary>
        public Signal<bool> OnVideoLoadedChangeSignal
        {
            get
            {
                if (_onVideoLoadedChangeSignal == null)
                {
                    _onVideoLoadedChangeSignal = new Signal<bool>();
                }

                return _onVideoLoadedChangeSignal;
            }
        }

        private Signal<string, bool> _onVideoWatchResultSignal;

        /// <summary>
        /// Carries the caller's video id and whether the reward was earned. After a rewarded event,
        /// the close that follows sends nothing more for that id.
        /// </summary>
        public Signal<string, bool> OnVideoWatchResultSignal
        {
            get
            {
                if (_onVideoWatchResultSignal == null)
                {
                    _onVideoWatchResultSignal = new Signal<string, bool>();
                }

                return _onVideoWatchResultSignal;
            }
        }
        
        private Signal _onFailedToLoadAdSignal;
        public Signal OnFailedToLoadAdSignal
        {
            get
            {
                if (_onFailedToLoadAdSignal == null)
                {
                    _onFailedToLoadAdSignal = new Signal();
                }

                return _onFailedToLoadAdSignal;
            }
        }
        #endregion


        /// <summary>
        /// The caller's id for the video on screen, or null when none is showing. A non-null value
        /// blocks ShowIfReady, and the closed handling uses it to tell whether the reward already
        /// came.
        /// </summary>
        private string _watchingVideo;

        private bool _loadingVideo;

        /// <summary>
        /// The plugin's shared instance. Null means Init has not run yet or OnDestroy has released
        /// it.
        /// </summary>
        private RewardBasedVideoAd _rewardBasedVideo;
        private bool _rewardBasedEventHandlersSet;

        #region Callback Triggers

        /// <summary>
        /// Set by every plugin handler alongside its own flag, so Update does nothing on quiet
        /// frames.
        /// </summary>
        private bool _callbackTrigger;
        private bool _onVideoLoadedTriggered;
        private bool _onVideoFailedToLoadTriggered;
        private bool _onVideoOpenedTriggered;
        private bool _onVideoStartedTriggered;
        private bool _onVideoRewardedTriggered;
        private bool _onVideoClosedTriggered;
        private bool _onVideoLeftApplicationTriggered;

        #endregion


        void Start()
        {
            if (!DelayedInit)
            {
                Init();
            }
        }

        /// <summary>
        /// Once the instance field is set, further calls do nothing, so a repeated Init neither
        /// re-attaches handlers nor starts a second preload.
        /// </summary>
        public void Init()
        {
            if (_rewardBasedVideo == null)
            {
                Debug.Log("[AdMobAds] Initializing Rewarded Video Ads");
                _rewardBasedVideo = RewardBasedVideoAd.Instance;

                //Attach event handlers only once
                if (!_rewardBasedEventHandlersSet)
                {
                    _rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
                    _rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
                    _rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
                    _rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
                    _rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
                    _rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
                    _rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

                    _rewardBasedEventHandlersSet = true;
                }

                // The preload is tied to Init, so with DelayedInit the countdown starts when Init
                // is called, not at Start.
                if (AutoPreload)
                {
                    StartCoroutine(DelayedLoad(AutoPreloadDelay));
                }
            }
        }

        private IEnumerator DelayedLoad(float time)
        {
            yield return new WaitForSeconds(time);
            Load();
        }

        void Update()
        {
            if (_callbackTrigger)
            {
                _callbackTrigger = false;
                if (_onVideoLoadedTriggered)
                {
                    DelayedHandleRewardBasedVideoLoaded();
                    _onVideoLoadedTriggered = false;
                }
                if (_onVideoFailedToLoadTriggered)
                {
                    DelayedHandleRewardBasedVideoFailedToLoad();
                    _onVideoFailedToLoadTriggered = false;
                }
                if (_onVideoOpenedTriggered)
                {
                    DelayedHandleRewardBasedVideoOpened();
                    _onVideoOpenedTriggered = false;
                }
                if (_onVideoStartedTriggered)
                {
                    DelayedHandleRewardBasedVideoStarted();
                    _onVideoStartedTriggered = false;
                }
                // Rewarded is handled before Closed, and the order matters. If both arrive in one
                // frame, the completion result is sent and the watched id is cleared first, so the
                // close does not also report the video as incomplete.
                if (_onVideoRewardedTriggered)
                {
                    DelayedHandleRewardBasedVideoRewarded();
                    _onVideoRewardedTriggered = false;
                }
                if (_onVideoClosedTriggered)
                {
                    DelayedHandleRewardBasedVideoClosed();
                    _onVideoClosedTriggered = false;
                }
                if (_onVideoLeftApplicationTriggered)
                {
                    DelayedHandleRewardBasedVideoLeftApplication();
                    _onVideoLeftApplicationTriggered = false;
                }
            }
        }

        void OnDestroy()
        {
            if (_onVideoLoadedChangeSignal != null)
            {
                _onVideoLoadedChangeSignal.RemoveListenerAll();
                _onVideoLoadedChangeSignal = null;
            }
            if (_onVideoWatchResultSignal != null)
            {
                _onVideoWatchResultSignal.RemoveListenerAll();
                _onVideoWatchResultSignal = null;
            }
            if (_onFailedToLoadAdSignal != null)
            {
                _onFailedToLoadAdSignal.RemoveListenerAll();
                _onFailedToLoadAdSignal = null;
            }

            // The instance is the plugin's static singleton and outlives this component. Left
            // attached, these handlers would keep setting the flags of a destroyed object.
            if (_rewardBasedVideo != null)
            {
                _rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
                _rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
                _rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
                _rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
                _rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
                _rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
                _rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;

                _rewardBasedVideo = null;
                _rewardBasedEventHandlersSet = false;
            }
        }

        /// <summary>
        /// The public entry point, which never forces a reload. The guards live in LoadInternal.
        /// </summary>
        public void Load(string adTag = null)
        {
            LoadInternal(adTag, false);
        }

        /// <summary>
        /// forceReload skips the already-loaded check so ForceTestAds can replace a loaded ad.
        /// adTag is not used: the check asks the plugin directly, since IsLoaded may call Load.
        /// </summary>
        private void LoadInternal(string adTag = null, bool forceReload = false)
        {
            if (_rewardBasedVideo == null)
            {
                Debug.Log("[AdMobAds] AdMobRewardedVideoAds not initialized");
                return;
            }

            if (_loadingVideo)
            {
                Debug.Log("[AdMobAds] Video already Loading");
                return;
            }
            else
            {
                if (!forceReload && _rewardBasedVideo.IsLoaded())
                {
                    Debug.LogWarning("[AdMobAds] Video already loaded");
                    return;
                }
            }

            if (AdMobAdverts.AdRequest == null)
            {
                Debug.LogWarning("[AdMobAds] AdRequest is not setup by parent AdmobAdverts script (ads probably turned off) - will not load ad");
                return;
            }

            Debug.Log("[AdMobAds] Loading Video");

            // Set before the request so overlapping calls are refused. It is cleared only by the
            // loaded or failed handling, or by ForceTestAds.
            _loadingVideo = true;

            // The unit id is chosen per request, so a change to UseTestAds takes effect on the
            // next load.
            string unitId = AndroidUnitID;
            if (UseTestAds)
            {
                unitId = _testAdUnitId;
            }

            _rewardBasedVideo.LoadAd(AdMobAdverts.AdRequest, unitId);
        }

        /// <summary>
        /// Returns false at once, without trying a load, when Init has not run. Otherwise it shows
        /// a video only if one is loaded and none is being watched. If not, it logs and, with
        /// TryLoadOnFailedShowRequest, calls Load, which is refused when a video is already loaded
        /// or loading.
        /// </summary>
        public bool ShowIfReady(string uniqueVideoID, string adTag = null)
        {
            if (_rewardBasedVideo == null) return false;

            if (IsLoaded(adTag) && _watchingVideo == null)
            {
                Debug.LogFormat("[AdMobAds] Showing Video {0}", uniqueVideoID);

                // Recorded before Show so the rewarded and closed handling can name the video.
                _watchingVideo = uniqueVideoID;
                _rewardBasedVideo.Show();
                return true;
            }
            else
            {
                Debug.LogFormat("[AdMobAds] Unable to show video {0}. Unavailable.", uniqueVideoID);

                if (TryLoadOnFailedShowRequest)
                {
                    Debug.LogFormat("[AdMobAds] Trying to load ad On Failed Show Request.", uniqueVideoID);
                    Load(adTag);
                }
            }

            return false;
        }

        public bool IsLoaded(string adTag = null)
        {
            if (_rewardBasedVideo == null)
            {
                return false;
            }

            bool isLoaded = _rewardBasedVideo.IsLoaded();
            // With TryLoadOnFalseLoadedCheck, a false answer also starts a Load, so a caller that
            // only polls the state can still cause requests.
            if (!isLoaded && TryLoadOnFalseLoadedCheck)
            {
                Load(adTag);
            }

            return isLoaded;
        }

        /// <summary>
        /// Clears the loading flag so a request already in flight does not block the new one. It
        /// then tells listeners no video is loaded and switches to the test unit id. forceReload
        /// makes LoadInternal request even when a video is loaded, but nothing happens if Init has
        /// not run or the shared request is null.
        /// </summary>
        public void ForceTestAds()
        {
            _loadingVideo = false;
            if (_onVideoLoadedChangeSignal != null) _onVideoLoadedChangeSignal.Dispatch(false);

            UseTestAds = true;
            LoadInternal(_testAdUnitId, true);
        }

        /// <summary>
        /// Each handler only records its event. The matching DelayedHandle method does the work on
        /// the next Update.
        /// </summary>
        private void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
        {
            _callbackTrigger = _onVideoLoadedTriggered = true;
        }

        private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            _callbackTrigger = _onVideoFailedToLoadTriggered = true;
        }

        private void HandleRewardBasedVideoOpened(object sender, EventArgs args)
        {
            _callbackTrigger = _onVideoOpenedTriggered = true;
        }

        private void HandleRewardBasedVideoStarted(object sender, EventArgs args)
        {
            _callbackTrigger = _onVideoStartedTriggered = true;
        }

        private void HandleRewardBasedVideoRewarded(object sender, Reward args)
        {
            _callbackTrigger = _onVideoRewardedTriggered = true;
        }

        private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
        {
            _callbackTrigger = _onVideoClosedTriggered = true;
        }

        private void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
        {
            _callbackTrigger = _onVideoLeftApplicationTriggered = true;
        }

        private void DelayedHandleRewardBasedVideoLoaded()
        {
            // With TryLoadOnFalseLoadedCheck, IsLoaded may start a load. Here that Load is refused
            // because the loading flag is still set, while the IsLoaded call after the reset below
            // can start one.
            Debug.LogFormat("[AdMobAds] Video On Loaded ({0})", IsLoaded());

            _loadingVideo = false;
            if (_onVideoLoadedChangeSignal != null) _onVideoLoadedChangeSignal.Dispatch(IsLoaded());
        }

        private void DelayedHandleRewardBasedVideoFailedToLoad()
        {
            Debug.Log("[AdMobAds] Video On Fetch Failed");

            _loadingVideo = false;
            // Marks the failure and sends the failure signal but makes no retry. The next load
            // comes from a Load, ShowIfReady or IsLoaded call.
            FailedToLoadAd = true;
            if (_onFailedToLoadAdSignal != null) _onFailedToLoadAdSignal.Dispatch();
        }

        private void DelayedHandleRewardBasedVideoOpened()
        {
            Debug.Log("[AdMobAds] Video Opened");
        }

        private void DelayedHandleRewardBasedVideoStarted()
        {
            Debug.Log("[AdMobAds] Video Started");
        }

        private void DelayedHandleRewardBasedVideoRewarded()
        {
            Debug.LogFormat("[AdMobAds] Video \"{0}\" On Completed", _watchingVideo);

            // Example: after ShowIfReady("coins"), a rewarded event sends ("coins", true) and
            // clears the id. The close that follows then sends no false result.
            if (_onVideoWatchResultSignal != null) _onVideoWatchResultSignal.Dispatch(_watchingVideo, true);
            _watchingVideo = null;

            // Both this and the close handling may call Load. When both run in one frame and the
            // first call started a request, the second is refused by the loading flag.
            if (ReloadAfterShown) Load();
        }

        private void DelayedHandleRewardBasedVideoClosed()
        {
            Debug.Log("[AdMobAds] Video Closed");

            // If the id is still set, no rewarded event came before the close, so the video is
            // reported as not completed.
            if (_onVideoWatchResultSignal != null && _watchingVideo != null)
            {
                Debug.LogFormat("[AdMobAds] Video \"{0}\" On Incomplete", _watchingVideo);
                _onVideoWatchResultSignal.Dispatch(_watchingVideo, false);
            }
            _watchingVideo = null;
            // Announces the loaded state after the show, before a reload is requested. With
            // TryLoadOnFalseLoadedCheck, this IsLoaded call may start the load itself.
            if (_onVideoLoadedChangeSignal != null) _onVideoLoadedChangeSignal.Dispatch(IsLoaded());

            if (ReloadAfterShown) Load();
        }

        private void DelayedHandleRewardBasedVideoLeftApplication()
        {
            Debug.Log("[AdMobAds] Video Left Application");
        }
    }
}
