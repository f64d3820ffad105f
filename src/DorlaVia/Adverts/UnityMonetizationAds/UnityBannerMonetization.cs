using UnityEngine;
using UnityEngine.Advertisements;

namespace DorlaVia.Adverts.UnityMonetizationAds
{
	/// <summary>
	/// Unity Ads banner; ignores position and size, loads at Start and again once Hide has
	/// destroyed it.
	/// </summary>
	public class UnityBannerMonetization : MonoBehaviour, IBannerAds
	{
		public string BannerID;
		public int reloadTime = 30;

		private float? timeStamp;
		private bool IsResetTime()
		{
			// True once more than reloadTime seconds have passed since the first show, e.g. shown
			// at 10 with 30 means true after 40; it then resets the stamp.
			var reset = timeStamp.HasValue && timeStamp.Value < Time.time - reloadTime;
			if (reset)
				timeStamp = null;
			return reset;
		}

		private BannerOptions _bannerOptions;
		private BannerLoadOptions _bannerLoadOptions;
		private bool _isLoading;

		private void Awake()
		{
			// Callbacks when the banner has been shown or hidden
			_bannerOptions = new BannerOptions();
			_bannerOptions.showCallback = OnBannerShown;
			_bannerOptions.hideCallback = OnBannerHidden;

			_bannerLoadOptions = new BannerLoadOptions();
			_bannerLoadOptions.loadCallback = OnBannerLoaded;
			_bannerLoadOptions.errorCallback = OnBannerLoadError;
		}

		private void Start()
		{
			LoadBanner();
		}

		// IBannerAds
		public bool ShowIfReady(BannerPosition position, BannerSize size = BannerSize.Normal)
		{
			// Loaded state is global to Advertisement.Banner, so the position argument is unused.
			if (IsLoaded(BannerPosition.None))
			{
				Advertisement.Banner.Show(BannerID, _bannerOptions);
				return true;
			}
			return false;
		}

		public void Hide(BannerPosition position = BannerPosition.All)
		{
			// The flag passed to Hide becomes true once the reload window has elapsed; the banner
			// it destroys is then loaded again.
			Advertisement.Banner.Hide(IsResetTime());
			LoadBanner();
		}

		public bool IsShown { get; private set; }

		public bool IsLoaded(BannerPosition position)
		{
			return Advertisement.Banner.isLoaded;
		}

		// Private
		private void LoadBanner()
		{
			// If the ad is *not* ready, only then will we call Load() to fetch the next ad.
			if (!Advertisement.Banner.isLoaded && !_isLoading)
			{
				_isLoading = true;
				Debug.Log("[UnityMonetization] Loading Banner");
				Advertisement.Banner.Load(BannerID, _bannerLoadOptions);
			}
		}

		private void OnBannerLoaded()
		{
			Debug.Log("[UnityMonetization] Banner loaded");
			_isLoading = false;
		}

		private void OnBannerLoadError(string errorMessage)
		{
			Debug.Log("[UnityMonetization] Banner load error: " + errorMessage);
			_isLoading = false;
		}

		private void OnBannerShown()
		{
			Debug.Log("[UnityMonetization] Banner shown");
			IsShown = true;
			// Only the first show after a reset sets the stamp, so repeated shows do not extend
			// the window.
			if (timeStamp == null)
			{
				timeStamp = Time.time;
			}
		}

		private void OnBannerHidden()
		{
			Debug.Log("[UnityMonetization] Banner hidden");
			IsShown = false;
		}
	}
}
