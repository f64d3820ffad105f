/*
 * Wraps one Google Mobile Ads interstitial as a Unity component. It builds the ad object for the
 * chosen unit id, loads it with the shared request from AdMobAdverts, shows it on demand, and
 * reports load and close through lazily created Strange signals. The plugin event handlers only
 * set flags, and Update later turns those flags into the real handling, so listeners and reloads
 * run from the component's frame loop. A loading flag blocks overlapping Load calls and is cleared
 * only by the loaded or failed handling. Load does nothing until Start or ForceTestAds has created
 * the ad object.
 */
using System.Collections;
using System;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Events;
using GoogleMobileAds.Api;

namespace DorlaVia.Adverts.AdMob
{
    public class AdMobInterstitialAds : MonoBehaviour, IInterstitialAds
    {
        public string AndroidUnitID;
        public string IOSUnitID;

        public bool UseTestAds;

        /// <summary>
        /// Used in place of AndroidUnitID when UseTestAds is set, and always by ForceTestAds.
        /// </summary>
        private const string _testAdUnitId = "ca-app-pub-3940256099942544/1033173712";

        #region IInterstitialAds signals

        private Signal<bool> _onInterstitialLoadedChangeSignal;

        /// <summary>
        /// Creates the signal on first access. The dispatch sites test the backing field instead,
        /// so nothing is sent when no caller has ever read this property.
        /// </summary>
        public Signal<bool> OnInterstitialLoadedChangeSignal
        {
            get
            {
                if (_onInterstitialLoadedChangeSignal == null)
                {
                    _onInterstitialLoadedChangeSignal = new Signal<bool>();
                }

                return _onInterstitialLoadedChangeSignal;
            }
        }

        private Signal _onInterstitialClosedSignal;

        /// <summary>
        /// Created on first access in the same way, and dispatched once the closed event has been
        /// handled.
        /// </summary>
        public Signal OnInterstitialClosedSignal
        {
            get
            {
                if (_onInterstitialClosedSignal == null)
                {
                    _onInterstitialClosedSignal = new Signal();
                }

                return _onInterstitialClosedSignal;
            }
        }
        #endregion

        [Header("Loading")]
        public bool AutoPreload = true;
        /// <summary>
        /// Seconds to wait after Start before the first automatic Load. The value is passed to
        /// DelayedLoad as a float.
        /// </summary>
        public int AutoPreloadDelay = 5;
        public bool TryLoadOnFailedShowRequest = true;
        public bool ReloadAfterShown = true;

        /// <summary>
        /// True from a LoadAd request until the loaded or failed event has been handled in Update.
        /// While it is set, Load returns early.
        /// </summary>
        private bool _loadingInterstitial;

        private InterstitialAd _interstitial;
        
        /// <summary>
        /// The handlers set this together with one per-event flag, so Update can skip every check
        /// on frames with no event.
        /// </summary>
        private bool _callbackTrigger;
        private bool _onAdLoadedTriggered;
        private bool _onAdFailedToLoadTriggered;
        private bool _onAdOpeningTriggered;
        private bool _onAdClosedTriggered;
        private bool _onAdLeavingApplicationTriggered;

        void Start()
        {
            // The unit id is bound to the ad object here. A later change to UseTestAds has no
            // effect until InitializeAds runs again, as it does in ForceTestAds.
            string unitId = AndroidUnitID;

            if (UseTestAds)
            {
                unitId = _testAdUnitId;
            }

            InitializeAds(unitId);

            if (AutoPreload)
            {
                StartCoroutine(DelayedLoad(AutoPreloadDelay));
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
                // Cleared before the per-event flags are read, so a callback that lands while
                // they are handled sets it again and is handled on the next frame.
                _callbackTrigger = false;
                // Events that arrive in one frame are handled in this fixed order, not in arrival
                // order. For example, a loaded event is handled before a close from the same
                // frame.
                if (_onAdLoadedTriggered)
                {
                    DelayedHandleOnAdLoaded();
                    _onAdLoadedTriggered = false;
                }
                if (_onAdFailedToLoadTriggered)
                {
                    DelayedHandleOnAdFailedToLoad();
                    _onAdFailedToLoadTriggered = false;
                }
                if (_onAdOpeningTriggered)
                {
                    DelayedHandleOnAdOpening();
                    _onAdOpeningTriggered = false;
                }
                if (_onAdClosedTriggered)
                {
                    DelayedHandleOnAdClosed();
                    _onAdClosedTriggered = false;
                }
                if (_onAdLeavingApplicationTriggered)
                {
                    DelayedHandleOnAdLeavingApplication();
                    _onAdLeavingApplicationTriggered = false;
                }
            }
        }

        /// <summary>
        /// Drops all listeners and nulls the signals, so the lazy getters would build fresh ones.
        /// It then destroys the ad object.
        /// </summary>
        void OnDestroy()
        {
            if (_onInterstitialLoadedChangeSignal != null)
            {
                _onInterstitialLoadedChangeSignal.RemoveListenerAll();
                _onInterstitialLoadedChangeSignal = null;
            }
            if (_onInterstitialClosedSignal != null)
            {
                _onInterstitialClosedSignal.RemoveListenerAll();
                _onInterstitialClosedSignal = null;
            }

            if (_interstitial != null)
            {
                _interstitial.Destroy();
                _interstitial = null;
            }
        }

        /// <summary>
        /// Requests an ad only when all of these hold: no load is running, the ad object exists,
        /// nothing is loaded yet, and AdMobAdverts has supplied a request. Each refused case just
        /// logs and returns.
        /// </summary>
        public void Load(string adTag = null)
        {
            if (_loadingInterstitial)
            {
                Debug.Log("[AdMobAds] Interstitial already Loading");
                return;
            }

            if (_interstitial == null)
            {
                Debug.LogError("[AdMobAds] Interstitial NOT initialized");
                return;
            }

            if (_interstitial.IsLoaded())
            {
                Debug.LogWarning("[AdMobAds] Interstitial already loaded");
                return;
            }

            if (AdMobAdverts.AdRequest == null)
            {
                Debug.LogWarning("[AdMobAds] AdRequest is not setup by parent AdmobAdverts script (ads probably turned off) - will not load ad");
                return;
            }

            Debug.Log("[AdMobAds] Loading Interstitial");

            // Set before LoadAd so a second call in the meantime is refused. It is cleared only
            // when the loaded or failed event is handled, so Load stays blocked until one of them
            // arrives.
            _loadingInterstitial = true;
            _interstitial.LoadAd(AdMobAdverts.AdRequest);
        }

        public void LoadAndShow(string adTag = null)
        {
        }

        /// <summary>
        /// Returns true only when a loaded ad was shown. Otherwise it may start a load and returns
        /// false, and no close signal will follow for that call.
        /// </summary>
        public bool ShowIfReady(string adTag = null)
        {
            if (IsLoaded(adTag))
            {
                Debug.LogFormat("[AdMobAds] Showing Interstitial");
                _interstitial.Show();

                return true;
            }
            else
            {
                if (TryLoadOnFailedShowRequest)
                {
                    Debug.LogFormat("[AdMobAds] Unable to show Interstitial. Unavailable.");
                    Load(adTag);
                }
            }

            return false;
        }

        public bool IsLoaded(string adTag = null)
        {
            // False until InitializeAds has created the ad object. The adTag plays no part in the
            // answer.
            return _interstitial != null && _interstitial.IsLoaded();
        }

        /// <summary>
        /// Swaps in an ad object bound to the test unit id but does not load it. AutoPreload does
        /// not apply here, so a later Load or ShowIfReady must fetch the ad.
        /// </summary>
        public void ForceTestAds()
        {
            InitializeAds(_testAdUnitId);
        }

        /// <summary>
        /// Each plugin handler only records that its event happened. The matching DelayedHandle
        /// method does the work when Update next runs.
        /// </summary>
        private void HandleOnAdLoaded(object sender, EventArgs args)
        {
            _callbackTrigger = _onAdLoadedTriggered = true;
        }

        private void HandleOnAdFailedToLoad(object sender, EventArgs args)
        {
            _callbackTrigger = _onAdFailedToLoadTriggered = true;
        }

        private void HandleOnAdOpening(object sender, EventArgs args)
        {
            _callbackTrigger = _onAdOpeningTriggered = true;
        }

        private void HandleOnAdClosed(object sender, EventArgs args)
        {
            _callbackTrigger = _onAdClosedTriggered = true;
        }

        private void HandleOnAdLeavingApplication(object sender, EventArgs args)
        {
            _callbackTrigger = _onAdLeavingApplicationTriggered = true;
        }

        private void DelayedHandleOnAdLoaded()
        {
            Debug.LogFormat("[AdMobAds] Interstitial OnLoaded ({0})", IsLoaded());
            _loadingInterstitial = false;
            // Sends the current IsLoaded answer rather than a fixed true, read after the loading
            // flag has been cleared.
            if (_onInterstitialLoadedChangeSignal != null) _onInterstitialLoadedChangeSignal.Dispatch(IsLoaded());
        }

        private void DelayedHandleOnAdFailedToLoad()
        {
            Debug.Log("[AdMobAds] Interstitial On Fetch Failed");
            // Only clears the loading flag and schedules no retry. The next load comes from a Load
            // or ShowIfReady call.
            _loadingInterstitial = false;
        }

        private void DelayedHandleOnAdOpening()
        {
            Debug.Log("[AdMobAds] Interstitial Ad Opening");
        }

        private void DelayedHandleOnAdClosed()
        {
            Debug.Log("[AdMobAds] Interstitial On Close");
            if (_onInterstitialClosedSignal != null) _onInterstitialClosedSignal.Dispatch();
            // The closed signal goes out first, and then a reload is requested so a later
            // ShowIfReady can find a fresh ad.
            if (ReloadAfterShown) Load();
        }

        private void DelayedHandleOnAdLeavingApplication()
        {
            Debug.Log("[AdMobAds] Interstitial On Ad Leaving Application");
        }

        private void InitializeAds(string adUnitId)
        {
            Debug.Log("[AdMobAds] Initializing Interstitial with id: " + adUnitId);

            // The previous object is unsubscribed and destroyed first, so its events can no longer
            // set the flags the new object shares.
            DisposeInterstitialAd(_interstitial);

            // Initialize an InterstitialAd.
            _interstitial = new InterstitialAd(adUnitId);

            // Called when an ad request has successfully loaded.
            _interstitial.OnAdLoaded += HandleOnAdLoaded;
            // Called when an ad request failed to load.
            _interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            // Called when an ad is shown.
            _interstitial.OnAdOpening += HandleOnAdOpening;
            // Called when the ad is closed.
            _interstitial.OnAdClosed += HandleOnAdClosed;
            // Called when the ad click caused the user to leave the application.
            _interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        }

        /// <summary>
        /// Removes exactly the handlers InitializeAds added, then destroys the object. A null
        /// argument is ignored, which covers the first call from Start.
        /// </summary>
        private void DisposeInterstitialAd(InterstitialAd interstitialAd)
        {
            if (interstitialAd != null)
            {
                interstitialAd.OnAdLoaded -= HandleOnAdLoaded;
                interstitialAd.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
                interstitialAd.OnAdOpening -= HandleOnAdOpening;
                interstitialAd.OnAdClosed -= HandleOnAdClosed;
                interstitialAd.OnAdLeavingApplication -= HandleOnAdLeavingApplication;

                interstitialAd.Destroy();
            }
        }
    }
}
