/*
 * Chooses which ad source serves each interstitial, rewarded video and banner request by scanning
 * three inspector-set tiers: FirstPriority in array order, MiddleRoundRobin from a rotating start,
 * then BackFill, with the mock source checked first for interstitials and videos in developer
 * mode. Start subscribes to each source's load, close and watch-result signals so the base manager
 * sees availability changes. It also arranges for the high-floor AdMob video to be destroyed once
 * it fails to load, after which the normal AdMob video is initialised. Show calls mute sound
 * through overridable hooks, and the matching close or result callbacks unmute it.
 */
using System.Collections.Generic;
using DorlaVia.Adverts.AdMob;
using UnityEngine;
using strange.extensions.signal.impl;

namespace DorlaVia.Adverts.Managers
{
	public class PriorityAdsManager : AAdsManager
	{
		[Header("Adverts")]
		public AAdverts[] FirstPriority;
		/// <summary>
		/// A tier whose sources take turns, because each search begins at a start offset that moves
		/// on after every shown interstitial or video.
		/// </summary>
		public AAdverts[] MiddleRoundRobin;
		public AAdverts[] BackFill;
		[Space(10)]
		public AAdverts MockAdverts;
		/// <summary>
		/// Start dereferences this field without a null check and casts its rewarded video to
		/// AdMobRewardedVideoAds, so it must be assigned and the video must be of that type.
		/// </summary>
		public AAdverts AdmobHFloorAdverts;
		public AAdverts AdmobAdverts;

		/// <summary>
		/// When true, a shown interstitial mutes sound and its close unmutes it; rewarded videos
		/// mute whatever this is set to.
		/// </summary>
		public bool MuteOnInterstitial = true;
		// State
		private int _roundRobinInterstitialIndex;
		private int _roundRobinVideoIndex;
		private int _roundRobinBannerIndex;
		
		/// <summary>
		/// Set by the first successful lookup and then kept, so later show and hide calls reuse
		/// this source whatever position or size they ask for.
		/// </summary>
		private IBannerAds _currentBannerAds;
		private bool _bannerVisible;

		/// <summary>
		/// Null entries in the arrays are copied into the list as they are; the two AdMob fields
		/// appear only if they are also placed in a tier.
		/// </summary>
		public override List<AAdverts> GetAdverts()
		{
			var advertsList = new List<AAdverts>();
			advertsList.AddRange(FirstPriority);
			advertsList.AddRange(MiddleRoundRobin);
			advertsList.AddRange(BackFill);

			if (MockAdverts != null)
			{
				advertsList.Add(MockAdverts);
			}
			return advertsList;
		}

		public override bool IsInterstitialReady
		{
			get { return GetHighestPriorityLoadedInterstitial() != null; }
		}

		public override bool IsRewardedVideoReady
		{
			get
			{
				// Videos are reported unavailable only when ads are removed and rewarded video is
				// also turned off; removing ads alone keeps them available.
				if (HasRemoveAds && IsRewardedVideoTurnedOff) return false;
				return GetHighestPriorityLoadedVideo() != null;
			}
		}

		public override bool IsBannerReady
		{
			get { return GetHighestPriorityLoadedBanner() != null; }
		}

		private void Start()
		{
			// Every tier array must be non-null because each is walked by Length, while
			// MockAdverts may be null.
			LinkSignalsInPriorityArray(FirstPriority);
			LinkSignalsInPriorityArray(MiddleRoundRobin);
			LinkSignalsInPriorityArray(BackFill);
			LinkAdvertSignals(MockAdverts);

			// Setup Admob High Floor Video to fallback on Admob Video if it fails to load
			if (AdmobHFloorAdverts.RewardedVideo != null)
			{
				var admobHFloorVideo = (AdMobRewardedVideoAds) AdmobHFloorAdverts.RewardedVideo;

				// If the high-floor video already failed before Start, the fallback runs at once;
				// otherwise it waits for the failure signal.
				if (admobHFloorVideo.FailedToLoadAd)
				{
					DisableHighFloorAdmobVideo();
				}
				else
				{
					admobHFloorVideo.OnFailedToLoadAdSignal.AddListener(OnFailedToLoadAdmobHighFloorVideo);
				}
			}
		}

		// INTERSTITIAL
		public override bool ShowInterstitialIfReady(string source)
		{
			if (HasRemoveAds) return false;
			IInterstitialAds interstitialAds = GetHighestPriorityLoadedInterstitial();
			if (interstitialAds != null)
			{
				bool shown = interstitialAds.ShowIfReady();
				if (shown)
				{
					// Only a shown ad moves the rotation on, so a failed show starts from the same
					// source next time.
					_roundRobinInterstitialIndex++;
				}
				if (shown && MuteOnInterstitial)
				{
					MuteSoundsAndMusic();
				}
				return shown;
			}
			return false;
		}

		// Video
		public override bool ShowRewardedVideoIfReady(string locationID)
		{
			IRewardedVideoAds rewardedVideoAds = GetHighestPriorityLoadedVideo();
			if (rewardedVideoAds != null)
			{
				// Playing state is raised before ShowIfReady and is cleared by the watch result,
				// or at once when the show fails.
				OnRewardedVideoPlayingChange(true);
				// The location ID is passed to the source as the unique video ID that comes back
				// with the watch result.
				bool shown = rewardedVideoAds.ShowIfReady(locationID);
				if (shown)
				{
					_roundRobinVideoIndex++;
					// Unlike interstitials, videos always mute; OnRewardedVideoWatchResult does
					// the unmuting.
					MuteSoundsAndMusic();
				}
				else
				{
					OnRewardedVideoPlayingChange(false);
				}
				return shown;
			}
			return false;
		}

		// Banner
		public override bool ShowBannerIfReady(BannerPosition position, BannerSize size = BannerSize.Normal)
		{
			// The requested position only matters for the first lookup; after that the cached
			// source is asked directly.
			if (_currentBannerAds == null)
			{
				_currentBannerAds = GetHighestPriorityLoadedBanner(position, size);
			}
			if (_currentBannerAds != null)
			{
				// HideBanner forwards only while this flag is true, and the visibility change is
				// raised only when the show succeeds.
				_bannerVisible = _currentBannerAds.ShowIfReady(position, size);
				if (_bannerVisible)
				{
					OnBannerVisibilityChange(true);
				}
				return _bannerVisible;
			}
			return false;
		}

		public override void HideBanner(BannerPosition position = BannerPosition.All)
		{
			// Calling hide twice forwards it once, because the flag is cleared on the first call.
			if (_currentBannerAds != null
				&& _bannerVisible)
			{
				_currentBannerAds.Hide(position);
				if (_bannerVisible)
				{
					_bannerVisible = false;
					OnBannerVisibilityChange(false);
				}
			}
		}

		/// <summary>
		/// Empty hooks for subclasses; this class calls them around interstitials and videos but
		/// does nothing in them itself.
		/// </summary>
		public virtual void MuteSoundsAndMusic()
		{
		}

		public virtual void UnmuteSoundsAndMusic()
		{
		}

		// Utils
		private void LinkSignalsInPriorityArray(AAdverts[] priorityAdvertsArray)
		{
			for (int i = 0; i < priorityAdvertsArray.Length; i++)
			{
				LinkAdvertSignals(priorityAdvertsArray[i]);
			}
		}

		/// <summary>
		/// Banner signals are not linked here; banner visibility is tracked from this class's own
		/// show and hide calls.
		/// </summary>
		private void LinkAdvertSignals(AAdverts advertsSystem)
		{
			if (advertsSystem == null) return;
			if (advertsSystem.RewardedVideo != null)
			{
				advertsSystem.RewardedVideo.OnVideoWatchResultSignal.AddListener(OnRewardedVideoWatchResult);
				advertsSystem.RewardedVideo.OnVideoLoadedChangeSignal.AddListener(OnRewardedVideoAvailabilityChange);
			}

			if (advertsSystem.Interstitial != null)
			{
				advertsSystem.Interstitial.OnInterstitialLoadedChangeSignal.AddListener(OnInterstitialLoaded);
				advertsSystem.Interstitial.OnInterstitialClosedSignal.AddListener(OnInterstitialClosed);
			}
		}

		protected override void OnRewardedVideoWatchResult(string uniqueVideoID, bool completed)
		{
			// Unmute comes first, then the base handling, and the playing state drops last,
			// pairing with the raise made before the show.
			UnmuteSoundsAndMusic();
			base.OnRewardedVideoWatchResult(uniqueVideoID, completed);
			OnRewardedVideoPlayingChange(false);
		}

		protected override void OnInterstitialClosed()
		{
			if (MuteOnInterstitial)
			{
				UnmuteSoundsAndMusic();
			}
			base.OnInterstitialClosed();
		}

		private IInterstitialAds GetHighestPriorityLoadedInterstitial()
		{
			// The mock wins only in developer mode and only once it is loaded; otherwise the tiers
			// are searched.
			if (IsDeveloper && MockAdverts != null && MockAdverts.Interstitial != null &&
				MockAdverts.Interstitial.IsLoaded()) return MockAdverts.Interstitial;
			
			// FirstPriority
			for (int i = 0; i < FirstPriority.Length; i++)
			{
				var advert = FirstPriority[i];
				if (advert != null)
				{
					var interstitial = advert.Interstitial;
					if (interstitial != null && interstitial.IsLoaded()) return interstitial;
				}
			}
			// MiddleRoundRobin
			for (int i = 0; i < MiddleRoundRobin.Length; i++)
			{
				// Rotating start, e.g. index 1 with 3 entries checks 1, 2, 0; each shown ad moves
				// the index on by one.
				var index = (_roundRobinInterstitialIndex + i) % MiddleRoundRobin.Length;
				var advert = MiddleRoundRobin[index];
				if (advert != null)
				{
					var interstitial = advert.Interstitial;
					if (interstitial != null && interstitial.IsLoaded()) return interstitial;
				}
			}
			// BackFill
			for (int i = 0; i < BackFill.Length; i++)
			{
				var advert = BackFill[i];
				if (advert != null)
				{
					var interstitial = advert.Interstitial;
					if (interstitial != null && interstitial.IsLoaded()) return interstitial;
				}
			}
			return null;
		}

		private IRewardedVideoAds GetHighestPriorityLoadedVideo()
		{
			if (IsDeveloper && MockAdverts != null && MockAdverts.RewardedVideo != null &&
				MockAdverts.RewardedVideo.IsLoaded()) return MockAdverts.RewardedVideo;

			// FirstPriority
			for (int i = 0; i < FirstPriority.Length; i++)
			{
				var advert = FirstPriority[i];
				if (advert != null)
				{
					var rewardedVideo = advert.RewardedVideo;
					if (rewardedVideo != null && rewardedVideo.IsLoaded()) return rewardedVideo;
				}
			}
			// MiddleRoundRobin
			for (int i = 0; i < MiddleRoundRobin.Length; i++)
			{
				// Same rotation using the video counter: for example, counter 4 over 3 entries
				// starts at index 1.
				var index = (_roundRobinVideoIndex + i) % MiddleRoundRobin.Length;
				var advert = MiddleRoundRobin[index];
				if (advert != null)
				{
					var rewardedVideo = advert.RewardedVideo;
					if (rewardedVideo != null && rewardedVideo.IsLoaded()) return rewardedVideo;
				}
			}
			// BackFill
			for (int i = 0; i < BackFill.Length; i++)
			{
				var advert = BackFill[i];
				if (advert != null)
				{
					var rewardedVideo = advert.RewardedVideo;
					if (rewardedVideo != null && rewardedVideo.IsLoaded()) return rewardedVideo;
				}
			}
			return null;
		}

		/// <summary>
		/// Banner lookup skips the mock and checks loading for the given position; calls without
		/// arguments ask about the bottom position.
		/// </summary>
		private IBannerAds GetHighestPriorityLoadedBanner(BannerPosition bannerPosition = BannerPosition.Bottom, BannerSize size = BannerSize.Normal)
		{
			// FirstPriority
			for (int i = 0; i < FirstPriority.Length; i++)
			{
				var advert = FirstPriority[i];
				if (advert != null)
				{
					var banner = advert.Banner;
					if (banner != null && banner.IsLoaded(bannerPosition)) return banner;
				}
			}
			// MiddleRoundRobin
			for (int i = 0; i < MiddleRoundRobin.Length; i++)
			{
				// Same rotation, driven by the banner counter.
				var index = (_roundRobinBannerIndex + i) % MiddleRoundRobin.Length;
				var advert = MiddleRoundRobin[index];
				if (advert != null)
				{
					var banner = advert.Banner;
					if (banner != null && banner.IsLoaded(bannerPosition)) return banner;
				}
			}
			// BackFill
			for (int i = 0; i < BackFill.Length; i++)
			{
				var advert = BackFill[i];
				if (advert != null)
				{
					var banner = advert.Banner;
					if (banner != null && banner.IsLoaded(bannerPosition)) return banner;
				}
			}
			return null;
		}

		// PRIVATE
		private void OnFailedToLoadAdmobHighFloorVideo()
		{
			// unlink listener
			if (AdmobHFloorAdverts.RewardedVideo != null)
			{
				var admobHFloorVideo = (AdMobRewardedVideoAds) AdmobHFloorAdverts.RewardedVideo;
				// Unsubscribing before the fallback means this handler runs at most once.
				admobHFloorVideo.OnFailedToLoadAdSignal.RemoveListener(OnFailedToLoadAdmobHighFloorVideo);
			}

			DisableHighFloorAdmobVideo();
		}

		private void DisableHighFloorAdmobVideo()
		{
			// Destroy high floor video component
			if (AdmobHFloorAdverts.RewardedVideo != null)
			{
				var admobHFloorVideo = (AdMobRewardedVideoAds) AdmobHFloorAdverts.RewardedVideo;
				// Unity's Destroy removes only this component, not its GameObject, and does so at
				// the end of the frame; the cast throws if the video is another type.
				Destroy(admobHFloorVideo);
			}

			if (AdmobAdverts.RewardedVideo != null)
			{
				var admobVideo = (AdMobRewardedVideoAds) AdmobAdverts.RewardedVideo;
				// Initialises the normal AdMob video in place of the destroyed one, so
				// AdmobAdverts must be assigned.
				admobVideo.Init();
			}
		}
	}
}
