/*
 * Unity component that gates interstitial and banner ads on purchases, session count, time since
 * start and server delays from ServerAdsConfig. Awake publishes the component as Instance and
 * records its start time. Start subscribes to AAdsManager rewarded-video results and passes
 * completed ones on through SignalRewardedAdFinished. Interstitials are shown through AAdsManager,
 * while the banner is a lazily created GoogleMobileAds BannerView kept in m_Banner until
 * DestroyBanner.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model.server;
using Assets.Main.src.app.model;
using strange.extensions.signal.impl;
using DorlaVia.Adverts;
using DorlaVia.Utils;

namespace Assets.Main.src.app.components
{
	public class AdsHelper : MonoBehaviour
	{
		public static AdsHelper Instance;

		public const string POSITION_INTERESTIAL_BASIC = "POSITION_INTERESTIAL_BASIC";
		public const string POSITION_INTERESTIAL_BACKBUTTON = "POSITION_INTERESTIAL_BACKBUTTON";
		public const string POSITION_INTERESTIAL_EXIT_GAME = "POSITION_INTERESTIAL_EXIT_GAME";


		/// <summary>
		/// One key shared by all three interstitial positions, so they share Randomizer pacing
		/// while each position passes its own delay.
		/// </summary>
		private const string INTERESTIAL_SANCE_IN_TIME_ID = "interestial";

		public Signal SignalRewardedAdFinished = new Signal();
		private BannerView m_Banner;


		private float m_InitTime;

		// Use this for initialization
		void Awake()
		{
			Instance = this;
			m_InitTime = Time.time;
		}

		void Start()
		{
            Singleton<AAdsManager>.Instance.OnRewardedVideoResultSignal.AddListener (OnRewardedVideoResult);
		}

        public void ShowRewardedVideoWithShare(){
            Singleton<AAdsManager>.Instance.ShowRewardedVideoIfReady("global");
        }


		public bool IsUnityVideoReady(){
            return Singleton<AAdsManager>.Instance.IsRewardedVideoReady;

		}



        /// <summary>
        /// Skipped or failed videos dispatch nothing, and locationID is not checked.
        /// </summary>
        private void OnRewardedVideoResult(string locationID, bool completed){
                if (completed) {
                    
                    SignalRewardedAdFinished.Dispatch();
                }
        }

        /// <summary>
        /// Any owned product turns interstitials off. DelayOnStart is compared with Time.time,
        /// which counts from app start, not from m_InitTime as the banner check does. A position
        /// string that matches no case skips the Randomizer check and goes straight to showing an
        /// ad.
        /// </summary>
        public void ShowInterestialOnPosition(string position=POSITION_INTERESTIAL_BASIC)
        {

			//Check New User Version
			if (GameModel.Instance._GameState.ProductOwnedIdList.Count > 0)
			{
				return;
			}
			//Check Start From session
			if (GameModel.Instance._GameState.SessionCounter < ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.StartFromSession)
			{
				return;
			}

			//Check Delay on start
			if (Time.time < ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.DelayOnStart)
			{
				return;
			}

			switch(position){
				case POSITION_INTERESTIAL_BASIC :
				{
					//Check interestial
					if (Randomizer.Instance().SanceInTime(INTERESTIAL_SANCE_IN_TIME_ID,
						ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.InterestialDelay, 1.0F) == false)
					{
						return;
					}
					break;
				}
				case POSITION_INTERESTIAL_BACKBUTTON :
				{
					//Check interestial
					if (Randomizer.Instance().SanceInTime(INTERESTIAL_SANCE_IN_TIME_ID,
						ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.InterestialBackButonDelay, 1.0F) == false)
					{
						return;
					}
					break;
				}
				case POSITION_INTERESTIAL_EXIT_GAME :
				{
					//Check interestial
					if (Randomizer.Instance().SanceInTime(INTERESTIAL_SANCE_IN_TIME_ID,
						ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.InterestialExitDelay, 1.0F) == false)
					{
						return;
					}
					break;
				}
			}

				ShowInterestialWithShare();
		}
		
		private void ShowInterestialWithShare () {
            Singleton<AAdsManager>.Instance.ShowInterstitialIfReady(null);
		}

        /// <summary>
        /// After the gate, roughly one call in ten requests a fresh ad before showing, since
        /// Random.value lies in [0, 1].
        /// </summary>
        public void ShowBanner()
        {
			if(CanShowBanner() == false)
			{
				return;
			}
			TryToInitBanner();

			if (UnityEngine.Random.value >= 0.9f)
			{
				RequestBanner();
			}
			m_Banner.Show();
        }

		/// <summary>
		/// Builds the banner once, using the first unit with IABBanner for about 90% of creations
		/// and the second unit with SmartBanner for the rest, then loads an ad. The choice is made
		/// again only after DestroyBanner clears m_Banner.
		/// </summary>
		private void TryToInitBanner()
		{
			if(m_Banner == null)
			{
				//Test betwen two types
				if (UnityEngine.Random.value >= 0.1f)
				{
					m_Banner = new BannerView("YOUR_ADMOB_BANNER_UNIT_ID_1", AdSize.IABBanner, AdPosition.BottomRight);
				}
				else
				{
					m_Banner = new BannerView("YOUR_ADMOB_BANNER_UNIT_ID_2", AdSize.SmartBanner, AdPosition.BottomRight);

				}
				RequestBanner();

			}
		}

		/// <summary>
		/// Creates and loads the banner if needed even when CanShowBanner would refuse it, so a
		/// height can be read at any time.
		/// </summary>
		public int BannerSize()
		{
			TryToInitBanner();
			return (int)m_Banner.GetHeightInPixels();
		}


		public bool CanShowBanner()
		{

			if (IsBannerEnabled() == false)
			{
				return false;
			}


			if (IsBannerSaveZone() == true)
			{
				return false;
			}
			return true;

		}


		/// <summary>
		/// True while banners must stay hidden. Example: if Awake ran at 2 s and DelayOnStartBanner
		/// is 30, banners stay blocked until Time.time reaches 32.
		/// </summary>
		public bool IsBannerSaveZone()
		{


			if (GameModel.Instance._GameState.SessionCounter < ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.StartFromSessionBanner)
			{
				return true;
			}

			if (Time.time < m_InitTime + ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.DelayOnStartBanner)
			{
				return true;
			}

			return false;

		}

		/// <summary>
		/// Any owned product turns banners off. With OnlyNewUsertBanner set, only players tagged
		/// NewUserTagForBanner get them.
		/// </summary>
		public bool IsBannerEnabled()
		{
				if (GameModel.Instance._GameState.ProductOwnedIdList.Count > 0)
				{
					return false;
				}

			if(ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.OnlyNewUsertBanner == true &&
			   GameModel.Instance._GameState.NewUserTagForBanner == false){
				return false;
			}

			return true;
		}

		public void HideBanner()
		{
			if(m_Banner != null)
			{
				m_Banner.Hide();
			}

		}

		public void DestroyBanner()
		{
			if(m_Banner != null)
			{
				m_Banner.Destroy();
				m_Banner = null;
			}

			
		}

		/// <summary>
		/// Each call builds a new request carrying the test device id and loads it into m_Banner,
		/// which must already exist.
		/// </summary>
		private void RequestBanner()
		{
			AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
			m_Banner.LoadAd(request);

		}

	}
}
