/*
 * Fakes an interstitial ad for testing. After an optional start delay it loads over a random time
 * drawn from VirtualLoadTime. On show it covers the screen with a dark overlay and draws a Close
 * button with IMGUI. Loaded state is tied to the tag the load was requested with, and every change
 * is dispatched on the loaded signal. Closing dispatches the closed signal and, if
 * ReloadAfterShown is set, starts the next load.
 */
using System.Collections;
using DorlaVia.DataStructures.MinMax;
using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts.MockAds
{
	public class MockInterstitialAds : MonoBehaviour, IInterstitialAds
	{
		// Public (inspector)
		[Header("Loading")] 
		public bool AutoPreload = true;
		/// <summary>
		/// Seconds after Start before the first load; the coroutine receives it as a float.
		/// </summary>
		public int AutoPreloadDelay = 5;
		public bool ReloadAfterShown = true;

		/// <summary>
		/// Range in seconds for the fake load time, picked anew for each load.
		/// </summary>
		[MinMax(0, 30)]
		public MinMaxPair VirtualLoadTime = new MinMaxPair(2f, 10f);
		
		// State
		private readonly GUIStyle _debugStyle = new GUIStyle();
		/// <summary>
		/// Both signals are created lazily by their getters; until one is read, state changes
		/// dispatch nothing.
		/// </summary>
		private Signal<bool> _onInterstitialLoadedChangeSignal;
		private Signal _onInterstitialClosedSignal;

		private bool _adIsLoaded;
		/// <summary>
		/// Tag of the finished load; IsLoaded matches only a request with the same tag, and null
		/// matches null.
		/// </summary>
		private string _loadedTag;
		private string _loadingTag;

		private GameObject _screenBlocker;
		private bool _loadingInterstitial;
		private bool _showingInterstitial;
		
		// IAd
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

		private void Start()
		{
			Debug.Log("[MockAds] Initializing Interstitial (not really :))");

			_debugStyle.normal.textColor = Color.white;
			_debugStyle.alignment = TextAnchor.MiddleCenter;
			// Integer division runs before rounding: at 1080 pixels wide, 13 * 1080 / 480 gives
			// 29.
			_debugStyle.fontSize = Mathf.RoundToInt(13 * Screen.width / 480);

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

		// Quick utils to draw buttons
		private Rect NewRect(float x, float y, float width, float height)
		{
			// Arguments are screen percentages; for example, NewRect(3, 87, 94, 10) on 1080 by
			// 1920 gives x 32.4, y 1670.4, width 1015.2 and height 192.
			x = Screen.width * x / 100;
			y = Screen.height * y / 100;
			width = Screen.width * width / 100;
			height = Screen.height * height / 100;
			var rect = new Rect(x, y, width, height);
			return rect;
		}

		private void OnGUI()
		{
			if (_showingInterstitial)
			{
				GUI.depth = 100;

				// Close Interstitial
				if (GUI.Button(NewRect(3, 87, 94, 10), "Close Interstitial", _debugStyle))
				{
					// Within this class, HandleOnAdClosed is reached only from this button.
					HandleOnAdClosed();
				}
			}
		}

		private void OnDestroy()
		{
			// unlink UnityActions
			if (_onInterstitialLoadedChangeSignal != null)
			{
				// Clearing both the listeners and the field means a later load or close on this
				// object dispatches nothing.
				_onInterstitialLoadedChangeSignal.RemoveListenerAll();
				_onInterstitialLoadedChangeSignal = null;
			}
			if (_onInterstitialClosedSignal != null)
			{
				_onInterstitialClosedSignal.RemoveListenerAll();
				_onInterstitialClosedSignal = null;
			}
		}
		
		// IInterstitialAds
		public void Load(string adTag = null)
		{
			// A second Load while one is pending is ignored even if it has a different tag, and
			// the pending tag stays.
			if (_loadingInterstitial)
			{
				Debug.Log("[MockAds] Interstitial already Loading");
				return;
			}

			// A load whose tag differs from the finished one goes ahead and will replace the
			// loaded tag.
			if (IsLoaded(adTag))
			{
				Debug.LogWarning("[MockAds] Interstitial already loaded");
				return;
			}
			
			_loadingInterstitial = true;
			_loadingTag = adTag;
			
			Debug.Log("[MockAds] Loading Interstitial");
			StartCoroutine(DelayedAdLoading(VirtualLoadTime.RandomValue));
		}

		public bool ShowIfReady(string adTag = null)
		{
			if (IsLoaded(adTag))
			{
				Debug.LogFormat("[MockAds] Showing Interstitial");
				HandleOnAdOpening();
				return true;
			}
			return false;
		}

		/// <summary>
		/// True only after a finished load whose tag equals adTag; Load and ShowIfReady both rely
		/// on it.
		/// </summary>
		public bool IsLoaded(string adTag = null)
		{
			return _adIsLoaded && _loadedTag == adTag;
		}
		
		private void SetIsLoaded(bool loaded)
		{
			_adIsLoaded = loaded;
			
			// Dispatch event if needed
			if (_onInterstitialLoadedChangeSignal != null)
			{
				// Dispatches IsLoaded() with no tag, so a load finished under a non-null tag
				// reports false.
				_onInterstitialLoadedChangeSignal.Dispatch(IsLoaded());
			}
		}

		private IEnumerator DelayedAdLoading(float time)
		{
			yield return new WaitForSeconds(time);
			// The pending tag becomes the loaded tag only when the fake delay ends.
			_loadedTag = _loadingTag;
			_loadingTag = null;
			_loadingInterstitial = false;
			SetIsLoaded(true);
			Debug.LogFormat("[MockAds] Interstitial OnLoaded ({0})", IsLoaded());
		}

		private void HandleOnAdOpening()
		{
			Debug.Log("[MockAds] Interstitial Ad Opening");
			// Show blocking screen
			_screenBlocker = MockUtils.ShowBlockingOverlay(new Color(0f, 0f, 0f, 0.7f));
			_showingInterstitial = true;
			// Clearing the tag and flag at opening means IsLoaded is false while the ad is on
			// screen, so the same ad cannot be shown twice.
			_loadedTag = null;
			SetIsLoaded(false);
		}

		private void HandleOnAdClosed()
		{
			Debug.Log("[MockAds] Interstitial Closed");
			// Destroying the overlay root returned by MockUtils also removes its image child.
			Destroy(_screenBlocker);
			_showingInterstitial = false;
			if (_onInterstitialClosedSignal != null)
			{
				_onInterstitialClosedSignal.Dispatch();
			}

			if (ReloadAfterShown)
			{
				// The reload uses the null tag, whatever tag the shown ad had.
				Load();
			}
		}
	}
}
