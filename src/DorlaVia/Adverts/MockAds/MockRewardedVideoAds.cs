/*
 * Fakes a rewarded video for testing with the same load cycle as the mock interstitial: a delayed
 * first load, a random fake load time and a tag that must match in IsLoaded. Showing stores the
 * caller's video ID, covers the screen with an overlay and draws Skipped and Watched buttons. Each
 * button reports the ID on the watch-result signal with completed set to false or true, then
 * clears the ID and may start the next load. When this is a linked source's video,
 * PriorityAdsManager listens on that signal to unmute and clear its playing state.
 */
using System.Collections;
using DorlaVia.DataStructures.MinMax;
using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts.MockAds
{
	public class MockRewardedVideoAds : MonoBehaviour, IRewardedVideoAds
	{
		// Public (inspector)
		[Header("Loading")]
		public bool AutoPreload = true;
		/// <summary>
		/// Seconds after Start before the first load.
		/// </summary>
		public int AutoPreloadDelay = 5;
		public bool ReloadAfterShown = true;

		[MinMax(0, 30)] 
		public MinMaxPair VirtualLoadTime = new MinMaxPair(2f, 10f);

		// State
		private readonly GUIStyle _debugStyle = new GUIStyle();

		private Signal<bool> _onVideoLoadedChangeSignal;
		/// <summary>
		/// Carries the video ID and whether it was watched to the end; created lazily, like the
		/// loaded signal.
		/// </summary>
		private Signal<string, bool> _onVideoWatchResultSignal;

		private bool _adIsLoaded;
		private string _loadedTag;
		private string _loadingTag;
		
		private bool _loadingVideo;
		private GameObject _screenBlocker;
		/// <summary>
		/// ID given to ShowIfReady, held until one of the buttons reports the result.
		/// </summary>
		private string _watchingVideoID;
		private bool _showingVideo;
		
		// IRewardedVideoAds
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

		private void Start()
		{
			Debug.Log("[MockAds] Initializing RewardedVideo Ads (not really :))");

			_debugStyle.normal.textColor = Color.white;
			_debugStyle.alignment = TextAnchor.MiddleCenter;
			// Integer division runs before rounding: 480 pixels wide gives 13, and 720 gives 19.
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
			// Percent of screen; for example, NewRect(52, 87, 45, 10) on a 1080-wide screen starts
			// at x 561.6 and is 486 wide.
			x = Screen.width * x / 100;
			y = Screen.height * y / 100;
			width = Screen.width * width / 100;
			height = Screen.height * height / 100;
			var rect = new Rect(x, y, width, height);
			return rect;
		}

		private void OnGUI()
		{
			if (_showingVideo)
			{
				// Draw buttons (fake fullscreen ad)
				GUI.depth = 100;

				// Video Skipped
				if (GUI.Button(NewRect(3, 87, 45, 10), "Video Skipped", _debugStyle))
				{
					// Skipping reports completed as false; the two buttons sit side by side, at 3
					// and 52 percent across.
					HandleRewardVideoClosed();
				}

				// Video Watched
				if (GUI.Button(NewRect(52, 87, 45, 10), "Video Watched", _debugStyle))
				{
					HandleRewardVideoRewarded();
				}
			}
		}

		private void OnDestroy()
		{
			// unlink UnityActions
			if (_onVideoLoadedChangeSignal != null)
			{
				// After this cleanup, no results or load changes are dispatched from this object.
				_onVideoLoadedChangeSignal.RemoveListenerAll();
				_onVideoLoadedChangeSignal = null;
			}
			if (_onVideoWatchResultSignal != null)
			{
				_onVideoWatchResultSignal.RemoveListenerAll();
				_onVideoWatchResultSignal = null;
			}
		}

		public void Load(string adTag = null)
		{
			// A pending load wins over a new request, whatever that request's tag.
			if (_loadingVideo)
			{
				Debug.Log("[MockAds] Video already Loading");
				return;
			}

			if (IsLoaded(adTag))
			{
				Debug.LogWarning("[MockAds] Video already loaded");
				return;
			}
			
			_loadingVideo = true;
			_loadingTag = adTag;
			
			Debug.Log("[MockAds] Loading Video");
			StartCoroutine(DelayedAdLoading(VirtualLoadTime.RandomValue));
		}

		/// <summary>
		/// uniqueVideoID is stored before the start handler runs and is returned unchanged in the
		/// watch result.
		/// </summary>
		public bool ShowIfReady(string uniqueVideoID, string adTag = null)
		{
			if (IsLoaded(adTag))
			{
				Debug.LogFormat("[MockAds] Showing Video {0}", uniqueVideoID);
				_watchingVideoID = uniqueVideoID;
				HandleRewardVideoStarted();
				return true;
			}
			return false;
		}

		public bool IsLoaded(string adTag = null)
		{
			return _adIsLoaded && _loadedTag == adTag;
		}
		
		private void SetIsLoaded(bool loaded)
		{
			_adIsLoaded = loaded;
			
			// Dispatch event if needed
			if (_onVideoLoadedChangeSignal != null)
			{
				// Reports the no-tag state, so a load under a non-null tag dispatches false.
				_onVideoLoadedChangeSignal.Dispatch(IsLoaded());
			}
		}

		private IEnumerator DelayedAdLoading(float time)
		{
			yield return new WaitForSeconds(time);
			_loadedTag = _loadingTag;
			_loadingTag = null;
			_loadingVideo = false;
			SetIsLoaded(true);
			Debug.LogFormat("[MockAds] Video On Loaded ({0})", IsLoaded());
		}

		private void HandleRewardVideoStarted()
		{
			Debug.LogFormat("[MockAds] Video Started");
			// Show blocking screen
			_screenBlocker = MockUtils.ShowBlockingOverlay(new Color(0f, 0f, 0f, 0.7f));
			_showingVideo = true;
			// Clearing the loaded state before any result stops the video from being shown again
			// while it is on screen.
			_loadedTag = null;
			SetIsLoaded(false);
		}

		private void HandleRewardVideoRewarded()
		{
			Debug.LogFormat("[MockAds] Video \"{0}\" On Completed", _watchingVideoID);
			Destroy(_screenBlocker);
			_showingVideo = false;

			if (_onVideoWatchResultSignal != null)
			{
				// The result goes out before the ID is cleared and before any reload.
				_onVideoWatchResultSignal.Dispatch(_watchingVideoID, true);
			}
			
			_watchingVideoID = null;

			if (ReloadAfterShown)
			{
				Load();
			}
		}

		private void HandleRewardVideoClosed()
		{
			Debug.LogFormat("[MockAds] Video Closed");
			Destroy(_screenBlocker);
			_showingVideo = false;

			// A skip with no stored ID dispatches nothing, whereas Watched dispatches without this
			// check.
			if (_onVideoWatchResultSignal != null && _watchingVideoID != null)
			{
				Debug.LogFormat("[MockAds] Video \"{0}\" On Incomplete", _watchingVideoID);
				_onVideoWatchResultSignal.Dispatch(_watchingVideoID, false);
			}

			_watchingVideoID = null;
			
			if (ReloadAfterShown)
			{
				// Reloads with the null tag.
				Load();
			}
		}
	}
}
