/*
 * Picks, times and rewards the game's special offers. The constructor builds a fixed table of
 * OfferDefinition entries, makes sure three named TimeManager timers exist, removes disabled ids
 * from the persisted queue and refills it, then listens for store purchases.
 * TryToShowOfferAndWindow creates an offer from the head of the queue once the cooldowns allow it.
 * Otherwise it tries a one-per-run offer priced above what the player just spent, and failing that
 * shows a single-product popup. CreateOffer starts the offer timer and both cooldowns. The
 * purchase handler grants coins and spins and then ends the current offer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.model;
using Assets.Main.src.app.payments;
using Soomla.Store;

namespace Assets.Main.src.app.specialOffer
{
	public class SpecialOfferManager
	{
		/// <summary>
		/// Fixed table filled in the constructor. Both lookups scan it in insertion order and
		/// return the first match.
		/// </summary>
		List<OfferDefinition> m_Definitions;
		/// <summary>
		/// Persisted queue, disabled list, session thresholds and current offer. Each mutation here
		/// is followed by GameModel.Instance.SaveSpecialOffer.
		/// </summary>
		SpecialOfferStorageVO m_SpecialOfferStorageVO;
		/// <summary>
		/// Set by every CreateOffer and cleared by the next handled purchase. It lives only in
		/// memory.
		/// </summary>
		bool m_OfferCreatedFirstTimeRequest;

		const float MIN_WAIT_TIME = 28800f; //8 hours
		/// <summary>
		/// Sessions after creation before the next offer may appear. This pairs with the shorter
		/// time cooldown in IsOfferReady.
		/// </summary>
		const int MAX_SESSION = 4;
		/// <summary>
		/// Number of shuffled passes per refill of an empty queue. The constructor sets it to 2.
		/// </summary>
		int ITERATIONS_OFFER;
		const float MAX_WAIT_TIME = 57600f; //16 hours
		/// <summary>
		/// Sessions after creation before an offer may appear, paired with the longer time
		/// cooldown.
		/// </summary>
		const int MIN_SESSION = 2;
		/// <summary>
		/// TimeManager keys. Whether the max-wait key exists decides if the timers still need
		/// creating.
		/// </summary>
		const string MIN_WAITING_FOR_OFFER = "minWaitingForOffer";
		const string MAX_WAITING_FOR_OFFER = "maxWaitingForOffer";
		const string CURRENT_OFFER = "currentOffer";
		/// <summary>
		/// Once set, this is never cleared in this class, so the paying-user offer happens at most
		/// once per manager instance.
		/// </summary>
		bool m_CustomOfferOnPayingUserOnSession;
		static SpecialOfferManager m_Instance;

		/// <summary>
		/// Order matters here: the table must exist before RefreshAvaiableOffers reads it, and the
		/// listener is attached last, once the state is consistent.
		/// </summary>
		public SpecialOfferManager (SpecialOfferStorageVO specialOfferStorageVO)
		{
			m_SpecialOfferStorageVO = specialOfferStorageVO;

			m_Definitions = new List<OfferDefinition>();
			ITERATIONS_OFFER = 2;

			// Arguments are positional, and OfferDefinition's constructor gives each number its
			// meaning. CreateOffer picks one entry of the button-variant array at random.
			m_Definitions.Add(new OfferDefinition("FIRST_TIME_DEAL",
			                                      "OfferFirstTimeDealPopUp",
			                                      new String[]{SpecialOfferVO.VARINAT_BUTTON_DEFAULT},
			                                      86400f,
			                                      1,
			                                      400000,
			                                      0,
			                                      "soft_currency_pack_start_offer",
			                                      "soft_currency_pack_5_new",
			                                      1));

			m_Definitions.Add(new OfferDefinition("OFFER_1",
			                                      "Offer1PopUp",
			                                      new String[]{SpecialOfferVO.VARINAT_BUTTON_DEFAULT},
			                                      1800f,
			                                      int.MaxValue,
			                                      50000,
			                                      5,
			                                      "special_offer_credit_spins_sale_new",
			                                      "special_offer_credit_spins",
			                                      1));
			
			m_Definitions.Add(new OfferDefinition("OFFER_2",
			                                      "Offer2PopUp",
			                                      new String[]{SpecialOfferVO.VARINAT_BUTTON_CLAIM, SpecialOfferVO.VARINAT_BUTTON_BUY},
			                                      MIN_WAIT_TIME,
			                                      int.MaxValue,
			                                      140000,
			                                      12,
			                                      "special_offer_credit_spins_sale_new2",
			                                      "special_offer_credit_spins2",
			                                      1));

			m_Definitions.Add(new OfferDefinition("OFFER_3",
			                                      "Offer3PopUp",
			                                      new String[]{SpecialOfferVO.VARINAT_BUTTON_CLAIM, SpecialOfferVO.VARINAT_BUTTON_BUY},
			                                      1800f,
			                                      int.MaxValue,
			                                      400000,
			                                      21,
			                                      "special_offer_credit_spins_sale_new3",
			                                      "special_offer_credit_spins3",
			                                      1));

			m_Definitions.Add(new OfferDefinition("OFFER_4",
			                                      "Offer4PopUp",
			                                      new String[]{SpecialOfferVO.VARINAT_BUTTON_CLAIM, SpecialOfferVO.VARINAT_BUTTON_BUY},
			                                      1800f,
			                                      int.MaxValue,
			                                      1200000,
			                                      32,
			                                      "special_offer_credit_spins_sale_new4",
			                                      "special_offer_credit_spins4",
			                                      1));

			m_Definitions.Add(new OfferDefinition("OFFER_5_MEGA_SALE",
			                                      "Offer5MegaSalePopUp",
			                                      new String[]{SpecialOfferVO.VARINAT_BUTTON_CLAIM, SpecialOfferVO.VARINAT_BUTTON_BUY},
			                                      1800f,
			                                      int.MaxValue,
			                                      400000,
			                                      21,
			                                      "special_offer_credit_spins_sale_new5",
			                                      "special_offer_credit_spins3",
			                                      1));

			m_Definitions.Add(new OfferDefinition("OFFER_6_REMOVE_ADS",
			                                      "Offer6RemoveAdsPopUp",
			                                      new String[]{SpecialOfferVO.VARINAT_BUTTON_CLAIM, SpecialOfferVO.VARINAT_BUTTON_BUY},
			                                      1800f,
			                                      int.MaxValue,
			                                      100000,
			                                      12,
			                                      "special_offer_credit_spins_sale_new6",
			                                      "special_offer_credit_spins2",
			                                      1));
			
			m_Definitions.Add(new OfferDefinition("OFFER_FREE_1",
			                                      "Offer1Free",
			                                      new String[]{SpecialOfferVO.VARINAT_BUTTON_CLAIM},
			                                      1800f,
			                                      3,
			                                      2000,
			                                      0,
			                                      null,
			                                      "lucky_spins_pack_1",
			                                      1));
			m_Definitions.Add(new OfferDefinition("OFFER_FREE_2",
			                                      "Offer2Free",
			                                      new String[]{SpecialOfferVO.VARINAT_BUTTON_CLAIM},
			                                      1800f,
			                                      0,
			                                      6000,
			                                      0,
			                                      null,
			                                      "soft_currency_pack_1_new",
			                                      0));

			// First run only: all three timers get length zero and both session thresholds become
			// zero, so they are at most any session counter.
			if (!TimeManager.Instance.IsExist(MAX_WAITING_FOR_OFFER))
			{
				TimeManager.Instance.CreateTimer(MAX_WAITING_FOR_OFFER, 0);
				TimeManager.Instance.CreateTimer(MIN_WAITING_FOR_OFFER, 0);
				TimeManager.Instance.CreateTimer(CURRENT_OFFER, 0);
				m_SpecialOfferStorageVO._MinNextSessionShow= 0;
				m_SpecialOfferStorageVO._MaxNextSessionShow= 0;
			} 
						

			// Disabling before refreshing keeps the remove-ads offer out of a refilled queue once
			// the player owns any product.
			TryToDisableOffer();
			RefreshAvaiableOffers();
			
            // Every store purchase, paid or free, reaches HandlerSignalOnMarkerPurchase.
            PaymentsScript.Instance.SignalOnMarkerPurchase.AddListener(HandlerSignalOnMarkerPurchase);
		}

		/// <summary>
		/// Returns true only when it created an offer. It needs no offer running and at least one
		/// purchase whose _Session equals the current SessionCounter.
		/// </summary>
		public bool TryToCreatewCustomOfferForPayingUser()
		{
			if (!m_CustomOfferOnPayingUserOnSession)
			{
				if (!IsRunning())
				{
					double totalPayments = 0;
					int countPurcheseOnSession = 0;
					// Adds up the base prices of this session's purchases only. Purchases from
					// earlier sessions are ignored.
					for (int i = 0; i < GameModel.Instance._GameState.ProductOwnedIdListAdvanced.Count; i++)
					{
						BoughtProductVO boughtProductVO = GameModel.Instance._GameState.ProductOwnedIdListAdvanced[i];
						if (boughtProductVO._Session == GameModel.Instance._GameState.SessionCounter)
						{
							totalPayments += boughtProductVO._BasePrice;
							countPurcheseOnSession ++;
						}
					}

					if (countPurcheseOnSession>0)
					{
						m_CustomOfferOnPayingUserOnSession = true;

						// Candidates are tested in this listed order, not by price. The first one
						// dearer than the total wins.
						VirtualCurrencyPack[] array = {PaymentAssets.SpecialOffer1, PaymentAssets.SpecialOffer2, PaymentAssets.SpecialOffer5MegaSale, PaymentAssets.SpecialOffer3, PaymentAssets.SpecialOffer4};
						String productIdToTest = null;
						for (int i = 0; i < array.Length; i++)
						{
							PurchaseWithMarket purchaseWithMarket = (PurchaseWithMarket)array[i].PurchaseType;
							double currentTestedPrice = purchaseWithMarket.MarketItem.Price;
							// The 0.01 margin means a pack must cost strictly more than the spend.
							// With a total of 4.99, a pack priced 4.99 or 5.00 is skipped, and one
							// at 5.01 qualifies.
							if (currentTestedPrice > totalPayments+0.01f)
							{
								productIdToTest = purchaseWithMarket.MarketItem.ProductId;
								break;
							}
						}

						// No listed pack costs more than the spend, so the top-tier OFFER_4 is
						// used.
						if (productIdToTest == null)
						{
							CreateOffer("OFFER_4");
						}
						else
						{
							// This relies on the chosen product id matching some definition's
							// _PurchaseId.
							CreateOffer(GetOfferDefinitionByPurchaseId(productIdToTest)._OfferId);
						}

						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Always returns true. The order is: an offer due from the queue, then the paying-user
		/// offer, then single-product popups.
		/// </summary>
		public bool TryToShowOfferAndWindow()
		{
			// Runs first so that an offer due from the queue is created before the running check
			// below.
			bool isOfferCreatedFromStogare = TryToCreateOfferFromStorage();
			if (IsRunning())
			{
				ShowScreenIfOfferRunning();
				return true;
			}
			
			
			bool isCustomOfferCreated = TryToCreatewCustomOfferForPayingUser();
			
			if (IsRunning())
			{
				ShowScreenIfOfferRunning();
				return true;
			}



			// Packs 2 to 6 are compared in turn against the session maximum. The first pack whose
			// CurrencyAmount reaches it picks the popup.
			if (PaymentAssets.SoftCurrencyPack2.CurrencyAmount >= GameModel.Instance._SessionInfoModel._CurrencySessionMax)
			{
				ScreenHolder.Instance.ShowScreen("SignleProduct1PopUp");
				return true;
			}
			
			if (PaymentAssets.SoftCurrencyPack3.CurrencyAmount >= GameModel.Instance._SessionInfoModel._CurrencySessionMax)
			{
				ScreenHolder.Instance.ShowScreen("SignleProduct2PopUp");
				return true;
			}
			
			if (PaymentAssets.SoftCurrencyPack4.CurrencyAmount >= GameModel.Instance._SessionInfoModel._CurrencySessionMax)
			{
				ScreenHolder.Instance.ShowScreen("SignleProduct3PopUp");
				return true;
			}
			
			if (PaymentAssets.SoftCurrencyPack5.CurrencyAmount >= GameModel.Instance._SessionInfoModel._CurrencySessionMax)
			{
					ScreenHolder.Instance.ShowScreen("SignleProduct4PopUp");
					return true;
			}
			
	
			if (PaymentAssets.SoftCurrencyPack6.CurrencyAmount >= GameModel.Instance._SessionInfoModel._CurrencySessionMax)
			{
					ScreenHolder.Instance.ShowScreen("SignleProduct5PopUp");
					return true;
			}

			// When no pack reaches the session maximum, the same popup as pack 6 is shown.
			ScreenHolder.Instance.ShowScreen("SignleProduct5PopUp");
			return true;

		}
		

		/// <summary>
		/// For free buys purchaseId carries the offer id, so the lookup is by _OfferId. Paid buys
		/// use the store product id.
		/// </summary>
		void HandlerSignalOnMarkerPurchase(string purchaseId, bool isFreeBuy)
		{
			OfferDefinition offerDefinition;
			if (isFreeBuy)
			{
				offerDefinition = GetOfferDefinitionByOfferId(purchaseId);
			} 
			else
			{
				offerDefinition = GetOfferDefinitionByPurchaseId(purchaseId);
			}

			if (offerDefinition != null)
			{
				string idOffer = "firstImpresion-";
				// The prefix is added only if an offer was created since the last handled
				// purchase. The flag is then cleared so later purchases log without it.
				bool isFirstImpresion = IsOfferCreatedFirstTime();
				if (!isFirstImpresion)
				{
					idOffer = "";
				}
				IsOfferCreatedFirstTimeCancel();

				// Logged before _CurrentOffer is cleared, so the current id, variant and remaining
				// time are still readable.
				MainContext.Instance.LogEvent("OFFER", GetOfferCurrentId()+"-"+GetOfferCurrentVariant(), idOffer+"bought", (long)GetTime());

				if (offerDefinition._Spins > 0)
				{
					PaymentsScript.Instance.AddLuckSpins(offerDefinition._Spins);
				}

				if (offerDefinition._Coins > 0)
				{
					PaymentsScript.Instance.AddSoftCurrency(offerDefinition._Coins, null);
				}
				
				// Clearing the current offer and expiring its timer makes IsRunning false. The
				// cooldown timers keep running.
				m_SpecialOfferStorageVO._CurrentOffer = null;
				TimeManager.Instance.SetExpiredIfRunning(CURRENT_OFFER, false);
				GameModel.Instance.SaveSpecialOffer();
			}
			// Runs even when no definition matched, because any purchase can make the player an
			// owner and so disable the remove-ads offer.
			TryToDisableOffer();
			RefreshAvaiableOffers();
        }

		/// <summary>
		/// As soon as ProductOwnedIdList is non-empty, OFFER_6_REMOVE_ADS goes on the persisted
		/// disabled list.
		/// </summary>
		void TryToDisableOffer()
		{
			if (GameModel.Instance._GameState.ProductOwnedIdList.Count > 0)
			{
				AddDisableOffer("OFFER_6_REMOVE_ADS");
			}
		}

		/// <summary>
		/// Duplicate ids are ignored, so repeated calls keep a single entry.
		/// </summary>
		void AddDisableOffer(String id)
		{
			if (m_SpecialOfferStorageVO._DisabledOffers.IndexOf(id) == -1)
			{
				m_SpecialOfferStorageVO._DisabledOffers.Add(id);
			}
		}
		
		/// <summary>
		/// Saves only if an id was removed or the queue was refilled.
		/// </summary>
		void RefreshAvaiableOffers()
		{
			bool save = false;
			// Iterating backwards lets RemoveAt drop entries without skipping the next one.
			for (int i = m_SpecialOfferStorageVO._AvaibaleIdOffers.Count -1; i >= 0 ; i--)
			{
				String idOffer = m_SpecialOfferStorageVO._AvaibaleIdOffers[i];
				if (m_SpecialOfferStorageVO._DisabledOffers.IndexOf(idOffer) != -1)
				{
					m_SpecialOfferStorageVO._AvaibaleIdOffers.RemoveAt(i);
					save = true;
				}
			}

			// An empty queue triggers a refill of ITERATIONS_OFFER passes, each shuffled on its
			// own, so the passes do not mix.
			if (m_SpecialOfferStorageVO._AvaibaleIdOffers.Count == 0)
			{
				save = true;
				for (int p = 0; p < ITERATIONS_OFFER; p++) {
					
					List<String> ids = new List<string>();

					for (int i = 0; i < m_Definitions.Count; i++)
					{
						OfferDefinition offerDefinition = m_Definitions[i];

						

						if (m_SpecialOfferStorageVO._DisabledOffers.IndexOf(offerDefinition._OfferId) == -1)
						{
							// Created counts persist in storage and rise once per pass. A
							// definition with _GenerateTimes of 1 joins only the first pass of the
							// first refill it is part of.
							if (m_SpecialOfferStorageVO.GetCreatedTimes(offerDefinition._OfferId) < offerDefinition._GenerateTimes)
							{
								// _CountOfGenerateTime copies per pass; a value of 0 adds none but
								// still increments the count.
								for (int j = 0; j < offerDefinition._CountOfGenerateTime; j++)
								{
									ids.Add(offerDefinition._OfferId);
								}
								
								m_SpecialOfferStorageVO.IncrementCreatedTimes(offerDefinition._OfferId);
							}
						}
					}

					Randomizer.ShuffleList(ids);
					m_SpecialOfferStorageVO._AvaibaleIdOffers.AddRange(ids);
				} 

				// The first-time deal is moved to the front. OFFER_FREE_1 goes second and
				// OFFER_FREE_2 is placed fourth.
				if (m_SpecialOfferStorageVO._AvaibaleIdOffers.IndexOf("FIRST_TIME_DEAL") != -1)
				{
					m_SpecialOfferStorageVO._AvaibaleIdOffers.Remove("FIRST_TIME_DEAL");
					m_SpecialOfferStorageVO._AvaibaleIdOffers.Insert(0, "FIRST_TIME_DEAL");

					m_SpecialOfferStorageVO._AvaibaleIdOffers.Insert(1, "OFFER_FREE_1");
					// By this point the list must hold at least three entries, or List.Insert
					// throws.
					m_SpecialOfferStorageVO._AvaibaleIdOffers.Insert(3, "OFFER_FREE_2");
				}

				// Insertion is skipped once TryToDisableOffer has disabled this offer.
				if (m_SpecialOfferStorageVO._DisabledOffers.IndexOf("OFFER_6_REMOVE_ADS") == -1)
				{
					Randomizer.RandomInsertList(m_SpecialOfferStorageVO._AvaibaleIdOffers,"OFFER_6_REMOVE_ADS", 2);
				}

				// One of the two free offers is picked at random and placed with RandomInsertList.
				string id_free_offer = Randomizer.RandomObject(new String[]{"OFFER_FREE_1" , "OFFER_FREE_2" });
				Randomizer.RandomInsertList(m_SpecialOfferStorageVO._AvaibaleIdOffers,id_free_offer, 1);
			}
						
			if (save)
			{
				GameModel.Instance.SaveSpecialOffer();
			}
		}

		/// <summary>
		/// Opens the popup screen of the current offer's definition. Returns false, showing
		/// nothing, when the offer timer is not running.
		/// </summary>
		public bool ShowScreenIfOfferRunning()
		{
			if (IsRunning())
			{
				String variant;
				OfferDefinition definition;
				string timeFormat;
				double expirationTime;
				GetOfferInfo(out variant, out definition, out timeFormat, out expirationTime);


				ScreenHolder.Instance.ShowScreen(definition._OfferScreenPopUp);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Ready when the long timer has ended and the minimum session count is reached, or the
		/// short timer has ended and the maximum session count is reached.
		/// </summary>
		bool IsOfferReady()
		{
			int sessionCounter = GameModel.Instance._GameState.SessionCounter;

			// Example: an offer created in session 10 with a 1800-second duration. It is ready
			// from session 12 once 59400 s have passed, or from session 14 once 30600 s have
			// passed.
			bool isReady = (!TimeManager.Instance.IsRunning(MAX_WAITING_FOR_OFFER) &&  m_SpecialOfferStorageVO._MinNextSessionShow <= sessionCounter) || 
							(!TimeManager.Instance.IsRunning(MIN_WAITING_FOR_OFFER) && m_SpecialOfferStorageVO._MaxNextSessionShow <= sessionCounter);
			
			return isReady;

		}

		public bool IsRunning()
		{
			return TimeManager.Instance.IsRunning(CURRENT_OFFER);
		}

		/// <summary>
		/// With no timer info or no current offer, every out value keeps its default: null strings
		/// and definition, and NaN for the time.
		/// </summary>
		public void GetOfferInfo(out String variant, out OfferDefinition definition, out string timeFormat, out double expirationTime)
		{
			variant = null;
			definition = null;
			timeFormat = null;
			expirationTime = double.NaN;

			TimerInfoVO timerInfoVO = TimeManager.Instance.GetTimerInfo(CURRENT_OFFER);
			if (timerInfoVO != null && m_SpecialOfferStorageVO._CurrentOffer != null)
			{
				variant = m_SpecialOfferStorageVO._CurrentOffer._VariantButton;
				definition = GetOfferDefinitionByOfferId(m_SpecialOfferStorageVO._CurrentOffer._Id);
				timeFormat = TimeManager.Instance.GetTimerInfoExpireteTimeFormat(timerInfoVO);
				expirationTime = TimeManager.Instance.GetTimerInfoExpireteTime(timerInfoVO);
			}
		}

		public String GetTimeString()
		{
			TimerInfoVO timerInfoVO = TimeManager.Instance.GetTimerInfo(CURRENT_OFFER);
			if (timerInfoVO != null)
			{
				return TimeManager.Instance.GetTimerInfoExpireteTimeFormat(timerInfoVO);
			}
			return String.Empty;
		}

		/// <summary>
		/// Returns -1 when the offer timer is unknown, and otherwise the value TimeManager reports
		/// for it.
		/// </summary>
		public double GetTime()
		{
			TimerInfoVO timerInfoVO = TimeManager.Instance.GetTimerInfo(CURRENT_OFFER);
			if (timerInfoVO != null)
			{
				return TimeManager.Instance.GetTimerInfoExpireteTime(timerInfoVO);
			}
			return -1.0f;
		}

		/// <summary>
		/// The refresh runs first so a drained queue is refilled before index 0 is read. This does
		/// not check IsRunning, so a ready cooldown replaces any current offer.
		/// </summary>
		public bool TryToCreateOfferFromStorage()
		{
			RefreshAvaiableOffers();
			if (IsOfferReady())
			{
				// The head of the queue is consumed, so each queued id is offered once.
				String offerId = m_SpecialOfferStorageVO._AvaibaleIdOffers[0];
				m_SpecialOfferStorageVO._AvaibaleIdOffers.RemoveAt(0);
				CreateOffer(offerId);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Replaces _CurrentOffer and restarts all three timers, then saves.
		/// </summary>
		public void CreateOffer(String offerId)
		{
			OfferDefinition definition = GetOfferDefinitionByOfferId(offerId);
			SpecialOfferVO specialOfferVO = new SpecialOfferVO();
			specialOfferVO._Id = offerId;
			// Each created offer gets a random button variant from its definition.
			// GetOfferCurrentVariant returns it for logging.
			specialOfferVO._VariantButton = Randomizer.RandomFromArray(definition._ButtonVariants);
			m_SpecialOfferStorageVO._CurrentOffer = specialOfferVO;
			TimeManager.Instance.CreateTimer(CURRENT_OFFER, definition._TimeDuration);

			int sessionCounter = GameModel.Instance._GameState.SessionCounter;

			// Cooldowns include the offer's own duration, so they run from creation. With 1800 s
			// the max wait becomes 59400 s and the min wait 30600 s, that is 16 h and 8 h after
			// the offer ends.
			TimeManager.Instance.CreateTimer(MAX_WAITING_FOR_OFFER, MAX_WAIT_TIME+definition._TimeDuration);
			TimeManager.Instance.CreateTimer(MIN_WAITING_FOR_OFFER, MIN_WAIT_TIME+definition._TimeDuration);
			// Session thresholds are relative to the creation session: plus 2 and plus 4.
			m_SpecialOfferStorageVO._MinNextSessionShow= MIN_SESSION + sessionCounter;
			m_SpecialOfferStorageVO._MaxNextSessionShow= MAX_SESSION + sessionCounter;

			GameModel.Instance.SaveSpecialOffer();

			m_OfferCreatedFirstTimeRequest = true;
		}
		
		/// <summary>
		/// Returns true after any CreateOffer call until IsOfferCreatedFirstTimeCancel clears it.
		/// </summary>
		public bool IsOfferCreatedFirstTime()
		{
			if (m_OfferCreatedFirstTimeRequest)
			{
				return true ;
			}
			return false;
		}
		
		public void IsOfferCreatedFirstTimeCancel()
		{
			m_OfferCreatedFirstTimeRequest = false;
		}

		public String GetOfferCurrentVariant()
		{
			if (m_SpecialOfferStorageVO._CurrentOffer != null)
			{
				return m_SpecialOfferStorageVO._CurrentOffer._VariantButton;
			}
			return null;
		}
		
		public String GetOfferCurrentId()
		{
			if (m_SpecialOfferStorageVO._CurrentOffer != null)
			{
				return m_SpecialOfferStorageVO._CurrentOffer._Id;
			}
			return null;
		}

		/// <summary>
		/// Ordinal string compare. If two definitions shared a purchase id, the earlier one in the
		/// table would win.
		/// </summary>
		public OfferDefinition GetOfferDefinitionByPurchaseId(String purchaseId)
		{
			for (int i = 0; i < m_Definitions.Count; i++)
			{
				OfferDefinition offerDefinition = m_Definitions[i];
				if (offerDefinition._PurchaseId == purchaseId)
				{
					return offerDefinition;
				}
			}
			return null;
		}
		
		public OfferDefinition GetOfferDefinitionByOfferId(String offerId)
		{
			for (int i = 0; i < m_Definitions.Count; i++)
			{
				OfferDefinition offerDefinition = m_Definitions[i];
				if (offerDefinition._OfferId == offerId)
				{
					return offerDefinition;
				}
			}
			return null;
		}

        /// <summary>
        /// Must be called exactly once, before Instance is used. A second call throws.
        /// </summary>
        public static void Init(SpecialOfferStorageVO storageVo)
        {
            if (m_Instance == null)
            {
                m_Instance = new SpecialOfferManager(storageVo);
            }
            else
            {
                throw new NotImplementedException("Instancia uz bola z inicializovana");
            }
        }

        /// <summary>
        /// Throws if Init has not run yet, and never creates an instance itself.
        /// </summary>
        public static SpecialOfferManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    throw new NotImplementedException("aplikacia nieje z inicializovana");
                }

                return m_Instance;
            }
        }
    }
}
