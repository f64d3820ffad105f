/*
 * Decides when to show a cross-promotion popup for another app, and grants soft currency once that
 * app is installed. It keeps per-app records in GameModel's game state and merges them with the
 * server's list. Refresh is the entry point: it first tries to pay out a pending reward, and tries
 * to show a promo only if none was paid. Showing is gated by a per-session cap, internet
 * availability, a first-session delay and a Randomizer check. The promo is an existing local
 * record still within the server's impression limit, or else a new record built from a random
 * eligible server item, and every change is persisted with GameModel.Instance.Save.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.server;
using Assets.External_Assets.Utils;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace Assets.Main.src.app
{
	public class CrossPromo
	{

		private static CrossPromo m_Instance;

		/// <summary>
		/// Compared with seconds elapsed since this object was created, and only while
		/// SessionCounter is 1.
		/// </summary>
		private float MINIMAL_REQUARED_TIME = 180f;

		private const float MINIMAL_TIME_TO_SHOW = 180f;
		private const string CROSS_PROMO = "CrossPromo";

		private const bool REMOVE_INSTALED_APP_FROM_STORAGE = true;


		/// <summary>
		/// Time.time at construction, the reference point for the first-session delay.
		/// </summary>
		private float m_StartTime;

		private const int MAX_IMPRESION_ON_SESSION = 3;
		/// <summary>
		/// Counts popups shown since this object was created; once it reaches
		/// MAX_IMPRESION_ON_SESSION, TryToShowCrossPromo returns false.
		/// </summary>
		private int m_ImpresionOnSession;


		/// <summary>
		/// Set by Refresh while the first connectivity check is still running, so that the first
		/// status change triggers one deferred Refresh.
		/// </summary>
		private bool m_checkWhenChangeStatusFirstTime;

		public CrossPromo()
		{

			// Because this runs in the constructor, the listener exists from the first read of
			// Instance.
			Assets.External_Assets.Utils.InternetChecker.Instance.CHANGE_STATUS.AddListener(ChangeInternetStatus);
			m_StartTime = Time.time;
		}

		private void ChangeInternetStatus(bool online)
		{
			// Only the first status change after a deferred Refresh is acted on; the flag is
			// cleared even when offline, so an offline result does not lead to a later retry.
			if (m_checkWhenChangeStatusFirstTime)
			{
				m_checkWhenChangeStatusFirstTime = false;
				if (online)
				{
					Refresh();
				}
			}
		}

		/// <summary>
		/// Returns true only when a popup was shown. Example: in the first session, if this object
		/// was created at 30 s and the call comes at 150 s, then 120 &lt; 180 and nothing is shown.
		/// </summary>
		public bool TryToShowCrossPromo()
		{
			if (m_ImpresionOnSession >= MAX_IMPRESION_ON_SESSION)
			{
				return false;
			}
			if (Assets.External_Assets.Utils.InternetChecker.Instance.IsInternetAvailable)
			{
				if (GameModel.Instance._GameState.SessionCounter == 1 && Time.time - m_StartTime < MINIMAL_REQUARED_TIME)
				{
					return false;
				}


				if (Randomizer.Instance().SanceInTime(CROSS_PROMO, MINIMAL_TIME_TO_SHOW,1f) == false)
				{
					//not sance pre show CROSS PROMO
					return false;
				}

				// An existing local record is preferred; a new record is created from the server
				// list only when no local one qualifies.
				CrossPromoItemVO crossPromo = GetFirstActivePromo();
				//Najprv kontrolujem pomocou lokalneho zoznamu
				if (crossPromo == null)
				{
					crossPromo = TryToCreateNewCrossPromoFromServer();

				}

				if (crossPromo != null)
				{
					ShowCrossPromoPopUp(crossPromo);
					return true;

				}
			}
			else
			{
				// When offline, a new connectivity check is started and the call returns false.
				Assets.External_Assets.Utils.InternetChecker.Instance.CheckConnection();

			}

			return false;

		}

		/// <summary>
		/// GetFirstActivePromo has just returned null, so each server item with a local record
		/// already failed its test, and the filter below drops it. The candidates left are server
		/// items whose app is not installed and that have no local record; shuffling and taking the
		/// first picks one at random.
		/// </summary>
		private CrossPromoItemVO TryToCreateNewCrossPromoFromServer()
		{
		
			bool REMOVE_INSTLALED_APP =true;


			List<ServerCrossPromoItemVO> listCrossPromoForTMP = ServerModel.Instance.CurrentServerConfig.CrossPromoItems.ToList();
			List<CrossPromoItemVO> listLocalCrossPromo = GameModel.Instance._GameState.CrossPromoItems;


			//Odstranenie nepotrebnych itemov
			for (int i = listCrossPromoForTMP.Count - 1; i >= 0; i--)
			{
				// Walking backwards keeps the indexes of unvisited items valid while RemoveAt
				// shrinks the list.
				ServerCrossPromoItemVO serverItem = listCrossPromoForTMP[i];

				if(AndroidNativeFunctions.isInstalledApp(serverItem.PackageName)==REMOVE_INSTLALED_APP){
					//Instaled App - Not Display
					listCrossPromoForTMP.RemoveAt(i);
					continue;
				}

				for (int j = 0; j < listLocalCrossPromo.Count; j++)
				{
					CrossPromoItemVO localItem = listLocalCrossPromo[j];
					if (localItem._PackageName == serverItem.PackageName)
					{
						if (localItem._IsRewarded==true //Aplikacia uz bola vyuzita a bola odmena prijata
							|| localItem._Impressions > serverItem.MaxImpressions //Pocet zobrazeni v tejto aplikacii z servera bol prekroceny
							)
						{
							// The break leaves the inner loop right after the removal, so index i
							// is not read again for this item.
							listCrossPromoForTMP.RemoveAt(i);
							break;
						}

					}
				}

			}


			if (listCrossPromoForTMP.Count > 0)
			{
				Randomizer.ShuffleList(listCrossPromoForTMP);
				return CreateCrossPromo(listCrossPromoForTMP[0]);

			}


			return null;
		}

		/// <summary>
		/// The new record starts with zero impressions and no reward. It is added to the saved game
		/// state, so later calls find it through GetFirstActivePromo.
		/// </summary>
		private CrossPromoItemVO CreateCrossPromo(ServerCrossPromoItemVO serverCrossPromo)
		{
			CrossPromoItemVO crossPromo = new CrossPromoItemVO(serverCrossPromo.PackageName);
			crossPromo._InstallAccepted = false;
			crossPromo._IsRewarded = false;
			crossPromo._LastServerReward = serverCrossPromo.Reward;
			crossPromo._LastServerPictureURL = serverCrossPromo.UrlPicture;

			crossPromo._Impressions = 0;

			GameModel.Instance._GameState.CrossPromoItems.Add(crossPromo);
			GameModel.Instance.Save();
			return crossPromo;
		}

		private void ShowCrossPromoPopUp(CrossPromoItemVO crossPromo)
		{
			// Counters are raised before tracking, so the first display of a record is logged as
			// its first impression.
			crossPromo._Impressions++;
			m_ImpresionOnSession++;
			TrackAnalytics(crossPromo, "Impresion");

			ScreenHolder.Instance.ShowScreen("CrossPromoPopUp", crossPromo);

			GameModel.Instance.Save();

		}

		/// <summary>
		/// Keeps the last record whose install was accepted but not yet rewarded. The reward is
		/// paid only if that package is now installed; otherwise the record stays pending and false
		/// is returned. Setting _IsRewarded and saving makes each install pay out once.
		/// </summary>
		public bool TryToGetReward()
		{
			CrossPromoItemVO itemInstalled = null;
			List<CrossPromoItemVO> listLocalCrossPromo = GameModel.Instance._GameState.CrossPromoItems;

			for (int i = 0; i < listLocalCrossPromo.Count; i++)
			{
				CrossPromoItemVO item = listLocalCrossPromo[i];

				if (item._InstallAccepted == true && item._IsRewarded == false)
				{
					itemInstalled = item;
				}
			}

			//Odmena sa udeli na zaklade kliku na odkaz
			if (itemInstalled != null)
			{
				string package = itemInstalled._PackageName;
				if (AndroidNativeFunctions.isInstalledApp(package) == true)
				{
					//odmena sa udeli za instalovanie aplikacie 

					itemInstalled._IsRewarded = true;
					TrackAnalytics(itemInstalled, "Installed");
					ScreenHolder.Instance.ShowScreen("PurchaseRewardPopup", itemInstalled._LastServerReward, 0, "Installation successful\nEnjoy your free credits!");
					PaymentsScript.Instance.AddSoftCurrency(itemInstalled._LastServerReward);
					GameModel.Instance.Save();
					return true;
				}

			}

			return false;
		}

		/// <summary>
		/// A popup is attempted only when no reward was paid, so one call produces at most one of
		/// the two screens.
		/// </summary>
		public void Refresh()
		{

			if (Assets.External_Assets.Utils.InternetChecker.Instance.FirstCheckingInProgress)
			{
				//this is when app started 
				//Let propagate first the internet connctivity then check the cross promo
				m_checkWhenChangeStatusFirstTime = true;
				return;
			}

			if (TryToGetReward() == false)
			{
				//Odmena neexistuje - vacsinou sa bude zobrazovat
				TryToShowCrossPromo();
			}
		}

		/// <summary>
		/// Logs category CrossPromo with action info:package and a label carrying the current
		/// reward. Example: at 12 impressions the label is "Chlievik - 2:" plus the reward, because
		/// 12 / 5 is 2 in integer division; at exactly 1 impression the label starts with
		/// firstImpresion-.
		/// </summary>
		private void TrackAnalytics(CrossPromoItemVO item, string info)
		{
			if (item._Impressions == 1)
			{
				MainContext.Instance.LogEvent(CROSS_PROMO, info + ':' + item._PackageName, "firstImpresion-" + item._LastServerReward, 0);

			}
			else
			{
				string impressionBucket = "Chlievik - " + (item._Impressions / 5).ToString() + ':';
				MainContext.Instance.LogEvent(CROSS_PROMO, info + ':' + item._PackageName, impressionBucket + item._LastServerReward, 0);

			}


		}

		/// <summary>
		/// Walks the server list from its end and returns the first local record for a listed
		/// package that is unrewarded and at or under MaxImpressions. Records for packages no
		/// longer on the server are never returned. Reward and picture URL are refreshed from the
		/// server item and saved only if one changed. Example: with MaxImpressions 3, a record
		/// qualifies at 0 to 3 impressions, so it can be shown four times.
		/// </summary>
		private CrossPromoItemVO GetFirstActivePromo()
		{

			List<ServerCrossPromoItemVO> listCrossPromoForTMP = ServerModel.Instance.CurrentServerConfig.CrossPromoItems.ToList();
			List<CrossPromoItemVO> listLocalCrossPromo = GameModel.Instance._GameState.CrossPromoItems;

			for (int i = listCrossPromoForTMP.Count - 1; i >= 0; i--)
			{
				ServerCrossPromoItemVO serverItem = listCrossPromoForTMP[i];

				for (int j = 0; j < listLocalCrossPromo.Count; j++)
				{
					CrossPromoItemVO localItem = listLocalCrossPromo[j];
					if (localItem._PackageName == serverItem.PackageName)
					{
						if (localItem._IsRewarded == false &&
							localItem._Impressions <= serverItem.MaxImpressions
							)
						{
							//Update Item
							bool saveRequared = false;
							if (localItem._LastServerReward != serverItem.Reward)
							{
								saveRequared = true;
								localItem._LastServerReward = serverItem.Reward;

							}
							if (localItem._LastServerPictureURL != serverItem.UrlPicture)
							{

								saveRequared = true;
								localItem._LastServerPictureURL = serverItem.UrlPicture;

							}

							if (saveRequared == true)
							{
								GameModel.Instance.Save();
							}


							return localItem;
						}

					}
				}

			}

			return null;

		}

		/// <summary>
		/// Created lazily on first read, which also registers the internet listener and starts the
		/// first-session clock.
		/// </summary>
		public static CrossPromo Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new CrossPromo();
				}

				return m_Instance;
			}
		}
	}
}
