/*
 * Chooses which win prototype each slot spin receives and whether the double-up game is forced,
 * using three flags held on the single Instance. Win mode lasts until soft currency reaches
 * MaxWinBrainCreditLimit. Paid purchases, mystery bonuses and lucky spins raise that limit by the
 * credit times a random multiplier. Loss mode switches on when the balance is large relative to
 * the bet, and can schedule one big win after enough losses. Per spin, GetWinPrototypeVoByBet
 * updates the win state, then the loss state, then picks by mode and applies level overrides.
 * Start needs PaymentsScript.Instance and GameModel.Instance already set.
 */
using UnityEngine;
using System.Collections.Generic;

using Soomla.Store;


using Assets.Main.src.app.specialOffer;
using Assets.Main.src.app.model;
using Assets.Main.src.game.common;
using Assets.External_Assets.Utils;

namespace Assets.Main.src.app.components
{
	public class BrainScript : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake; the last instance to wake wins.
		/// </summary>
		public static BrainScript Instance;
		
		/// <summary>
		/// Passed to GetPrototypeByBrainType to select the normal, win-mode or loss-mode prototype
		/// pool.
		/// </summary>
		public const int WIN_EXPECTATION_BRAIN_CLASSIC = 1;
		public const int WIN_EXPECTATION_BRAIN_WIN = 2;
		public const int WIN_EXPECTATION_BRAIN_LOOSE = 3;
		
		/// <summary>
		/// Values returned by GetRiskChanceToWin.
		/// </summary>
		public const int RISK_ALWAS_LOSE = 0;
		public const int RISK_ALWAS_WIN = 1;
		public const int RISK_RANDOM_WIN = 3;

		/// <summary>
		/// The Multiplay81 spin whose reward first takes experience across this value is forced to
		/// a 30x win.
		/// </summary>
		private const int FIRST_MEGAWIN_EXPERIENCE = 1650;
		
		/// <summary>
		/// Random range applied to purchased credit when a paid purchase resets the win limit.
		/// </summary>
		private const float BRAIN_CREDIT_MIN_BONUS_MULTIPLIER = 0.6f;
		private const float BRAIN_CREDIT_MAX_BONUS_MULTIPLIER = 1.4f;
		
		/// <summary>
		/// Ranges per LuckyWheelMultiplier value; larger wheel multipliers get smaller ranges, and
		/// unlisted values fall back to the SPINS_6 range.
		/// </summary>
		private const float BRAIN_CREDIT_MIN_BONUS_MULTIPLIER_SPINS_1 = 2f;
		private const float BRAIN_CREDIT_MAX_BONUS_MULTIPLIER_SPINS_1 = 3f;
		
		private const float BRAIN_CREDIT_MIN_BONUS_MULTIPLIER_SPINS_2 = 2f;
		private const float BRAIN_CREDIT_MAX_BONUS_MULTIPLIER_SPINS_2 = 2.5f;
		
		private const float BRAIN_CREDIT_MIN_BONUS_MULTIPLIER_SPINS_3 = 1.5f;
		private const float BRAIN_CREDIT_MAX_BONUS_MULTIPLIER_SPINS_3 = 2.5f;
		
		private const float BRAIN_CREDIT_MIN_BONUS_MULTIPLIER_SPINS_4 = 1f;
		private const float BRAIN_CREDIT_MAX_BONUS_MULTIPLIER_SPINS_4 = 2f;
		
		private const float BRAIN_CREDIT_MIN_BONUS_MULTIPLIER_SPINS_6 = 0.5f;
		private const float BRAIN_CREDIT_MAX_BONUS_MULTIPLIER_SPINS_6 = 1f;

		private const float BRAIN_CREDIT_MIN_BONUS_MULTIPLIER_MYSTERY = 8f;
		private const float BRAIN_CREDIT_MAX_BONUS_MULTIPLIER_MYSTERY = 15f;
		
		/// <summary>
		/// Soft-currency target for win mode; while the balance plus a doubled win stays within it,
		/// risk mode forces double-up wins.
		/// </summary>
		public int MaxWinBrainCreditLimit;
		/// <summary>
		/// Lucky spins still allowed to raise the limit; filled by spin-pack purchases and counted
		/// down in ReportLuckySpin.
		/// </summary>
		public int BrainSpinsLeft;
		public float LastRandomCreditMultiplier;
		
		public bool IsBrainActive;
		public bool IsRiskBrainActive;
		public bool IsLooseBrainActive;
		
		/// <summary>
		/// Bet multiples of the balance that switch loss mode on (MAX) and off (MIN); the HIGH_BET
		/// pair applies from a bet of 50000.
		/// </summary>
		public int MAX_SESSION_WIN_MULTIPLIER;
		public int MAX_SESSION_WIN_MULTIPLIER_HIGH_BET;
		public int MIN_SESSION_WIN_MULTIPLIER;
		public int MIN_SESSION_WIN_MULTIPLIER_HIGH_BET;
		/// <summary>
		/// Balance snapshot that loss is measured from.
		/// </summary>
		public int CreditSinceLastRecount;
		/// <summary>
		/// Loss needed before a big win is dealt, equal to bet times LastMultiplier.
		/// </summary>
		public int CreditToLooseMegaWin;
		/// <summary>
		/// Snapshot minus current balance, so positive once the player has lost.
		/// </summary>
		public int PrehratyKredit;
		/// <summary>
		/// Spins still to wait, once the loss target is met, before the big win is flagged.
		/// </summary>
		public int MinSpinsOnLowBet;
		public int LastBet;
		public bool MamZadelitMegawin;
		/// <summary>
		/// Loss tier of 25, 40, 55 or 70, drawn whenever a new loss round starts.
		/// </summary>
		public int LastMultiplier;
		
		private static Dictionary<string, int> GetCreditsByProductId;

		void Awake()
		{
			Instance = this;
		}

		// Use this for initialization
		void Start ()
		{
			MaxWinBrainCreditLimit = 0;
			BrainSpinsLeft = 0;
			IsBrainActive = false;
			IsRiskBrainActive = false;		
			IsLooseBrainActive = false;
			MamZadelitMegawin = false;
			
			PaymentsScript.Instance.SignalOnMarkerPurchaseComplete.AddListener(HandlerSignalOnMarkerPurchase);
			
			// The integer Random.Range excludes its upper bound, so this gives 100 to 129; for
			// example, 129 / 2.5 = 51.6 truncates to 51 for high bets.
			MAX_SESSION_WIN_MULTIPLIER = Random.Range(100, 130);
			MAX_SESSION_WIN_MULTIPLIER_HIGH_BET = (int)(MAX_SESSION_WIN_MULTIPLIER/2.5f);
			
			MIN_SESSION_WIN_MULTIPLIER = 40;
			MIN_SESSION_WIN_MULTIPLIER_HIGH_BET = 20;
			
			CreditToLooseMegaWin = 0;
			
			// Starting snapshot, so loss is counted from the balance at launch.
			CreditSinceLastRecount = GameModel.Instance._GameState.SoftCurrency;
		}
		
		/// <summary>
		/// Float Random.Range, so the multiplier falls between 8 and 15. When win mode is already
		/// on, credit plus credit times multiplier is added to the limit. Otherwise the limit
		/// restarts from the store balance. Example: credit 1000 with multiplier 10 adds 11000, or
		/// from a 5000 balance sets 15000.
		/// </summary>
		public void ReportMysteryBonus(int credit)
		{
			LastRandomCreditMultiplier = Random.Range(BRAIN_CREDIT_MIN_BONUS_MULTIPLIER_MYSTERY, BRAIN_CREDIT_MAX_BONUS_MULTIPLIER_MYSTERY);
			
			if(IsBrainActive)
			{
				MaxWinBrainCreditLimit += (credit + (int)(credit*LastRandomCreditMultiplier));
			}
			else
			{
				IsBrainActive = true;
				MaxWinBrainCreditLimit = StoreInventory.GetItemBalance("soft_currency")+ (int)(credit*LastRandomCreditMultiplier);
			}
		}
		
		/// <summary>
		/// Only has an effect while purchased spins remain; each call consumes one and raises the
		/// limit in the same way as ReportMysteryBonus.
		/// </summary>
		public void ReportLuckySpin(int credit)
		{
			if(BrainSpinsLeft > 0)
			{
				BrainSpinsLeft--;
				
				int luckyWheelMultiplier = GameModel.Instance._GameState.LuckyWheelMultiplier;
				
				switch(luckyWheelMultiplier)
				{
				case 1:
					LastRandomCreditMultiplier = Random.Range(BRAIN_CREDIT_MIN_BONUS_MULTIPLIER_SPINS_1, BRAIN_CREDIT_MAX_BONUS_MULTIPLIER_SPINS_1);
					break;
				case 2:
					LastRandomCreditMultiplier = Random.Range(BRAIN_CREDIT_MIN_BONUS_MULTIPLIER_SPINS_2, BRAIN_CREDIT_MAX_BONUS_MULTIPLIER_SPINS_2);
					break;
				case 3:
					LastRandomCreditMultiplier = Random.Range(BRAIN_CREDIT_MIN_BONUS_MULTIPLIER_SPINS_3, BRAIN_CREDIT_MAX_BONUS_MULTIPLIER_SPINS_2);
					break;
				case 4:
					LastRandomCreditMultiplier = Random.Range(BRAIN_CREDIT_MIN_BONUS_MULTIPLIER_SPINS_4, BRAIN_CREDIT_MAX_BONUS_MULTIPLIER_SPINS_4);
					break;
				case 6:
					LastRandomCreditMultiplier = Random.Range(BRAIN_CREDIT_MIN_BONUS_MULTIPLIER_SPINS_6, BRAIN_CREDIT_MAX_BONUS_MULTIPLIER_SPINS_6);
					break;
				default:
					LastRandomCreditMultiplier = Random.Range(BRAIN_CREDIT_MIN_BONUS_MULTIPLIER_SPINS_6, BRAIN_CREDIT_MAX_BONUS_MULTIPLIER_SPINS_6);
					break;
				}				
				
				if(IsBrainActive)
				{
					MaxWinBrainCreditLimit += (credit + (int)(credit*LastRandomCreditMultiplier));
				}
				else
				{
					IsBrainActive = true;
					MaxWinBrainCreditLimit = StoreInventory.GetItemBalance("soft_currency")+ (int)(credit*LastRandomCreditMultiplier);
				}
			}
		}
		
		public void DecideIfRiskBrainActive()
		{
			if(IsBrainActive)
			{
				// Random.Range(0,100) yields 0 to 99, so values 0 to 39 give a 40% chance of risk
				// mode.
				int randNum = Random.Range(0,100);
				
				if(randNum < 40)
				{
					IsRiskBrainActive = true;
				}
				else
				{
					IsRiskBrainActive = false;
				}
			}
			else
			{
				IsRiskBrainActive = false;
			}
		}
		
		/// <summary>
		/// Win mode is checked first, so loss mode never forces a loss while win mode is on.
		/// Example: balance 9000, doubled win 2000 and limit 12000 give 11000 ≤ 12000, which
		/// returns ALWAS_WIN. In loss mode, only a pokusNumber above 2 is forced to lose.
		/// </summary>
		public int GetRiskChanceToWin(int winCreditAfterDouble, int pokusNumber)
		{
			if(IsBrainActive)
			{				
				if(!IsRiskBrainActive)
				{
					return RISK_RANDOM_WIN;
				}
				
				if(StoreInventory.GetItemBalance("soft_currency") + winCreditAfterDouble <= MaxWinBrainCreditLimit )
				{
					return RISK_ALWAS_WIN;
				}
				else
				{
					return RISK_RANDOM_WIN;
				}
			}

			if(IsLooseBrainActive)
			{
				if(pokusNumber > 2)
				{
					return RISK_ALWAS_LOSE;
				}
			}
			
			return RISK_RANDOM_WIN;
		}
		
		/// <summary>
		/// Resets the limit, spins and multiplier and turns win mode off; the risk and loss flags
		/// keep their values.
		/// </summary>
		public void ClearMe()
		{
			BrainSpinsLeft = 0;
			MaxWinBrainCreditLimit = 0;
			LastRandomCreditMultiplier = 0;
			
			IsBrainActive = false;
			
			IsBrainActive = false;
		}
		
		private void HandlerSignalOnMarkerPurchase(string itemId, bool isFreeBuy)
		{		
			// Free grants only show the reward popup and leave the win state unchanged.
			if(isFreeBuy)
			{
				var offerDefinition = SpecialOfferManager.Instance.GetOfferDefinitionByOfferId(itemId);				
				if(offerDefinition != null)
				{
					if(offerDefinition._Coins > 0 || offerDefinition._Spins > 0)
					{
						ScreenHolder.Instance.ShowScreen("PurchaseRewardPopup", new object[]{offerDefinition._Coins, offerDefinition._Spins});
					}
				}
			}
			else
			{
				// Any paid purchase turns win mode on, even when the item id resolves to no credit
				// or spins.
				IsBrainActive = true;
				
				int credit = 0;
				int spins = 0;
				
				switch (itemId)
				{
				case "soft_currency_pack_1_new":
				case "soft_currency_pack_2_new":
				case "soft_currency_pack_3_new":
				case "soft_currency_pack_4_new":
				case "soft_currency_pack_5_new":
				case "soft_currency_pack_6_new":
					
					credit = PaymentsScript.Instance.GetCreditsPackValueById(itemId);
					break;
				
				// Special packs take the credit value of regular packs 3 to 6.
				case "soft_currency_pack_special_1_new":
					
					credit = PaymentsScript.Instance.GetCreditsPackValueById("soft_currency_pack_3_new");
					
					break;
				case "soft_currency_pack_special_2_new":
					
					credit = PaymentsScript.Instance.GetCreditsPackValueById("soft_currency_pack_4_new");
					
					break;
				case "soft_currency_pack_special_3_new":
					
					credit = PaymentsScript.Instance.GetCreditsPackValueById("soft_currency_pack_5_new");
					
					break;
				case "soft_currency_pack_special_4_new":
					
					credit = PaymentsScript.Instance.GetCreditsPackValueById("soft_currency_pack_6_new");
					
					break;
				
				case "lucky_spins_pack_1_new2":
				case "lucky_spins_pack_2_new2":
				case "lucky_spins_pack_3_new2":
				case "lucky_spins_pack_4_new2":
				case "lucky_spins_pack_5_new2":
				case "lucky_spins_pack_6_new2":
					
					// Spin packs read their spin count through the same lookup used for credit
					// packs.
					spins = PaymentsScript.Instance.GetCreditsPackValueById(itemId);
					
					break;
				default:
					{
						// Other ids are looked up as special-offer purchase ids; an unknown id
						// leaves credit and spins at 0.
						var offerDefinition = SpecialOfferManager.Instance.GetOfferDefinitionByPurchaseId(itemId);						
						if(offerDefinition != null)
						{
							credit = offerDefinition._Coins;
							spins = offerDefinition._Spins;
						}
					}
					break;
				}			
				LastRandomCreditMultiplier = Random.Range(BRAIN_CREDIT_MIN_BONUS_MULTIPLIER, BRAIN_CREDIT_MAX_BONUS_MULTIPLIER);
				// The limit is replaced rather than added to. Example: balance 20000, credit 10000
				// and multiplier 1.2 give 32000; with zero credit, the limit equals the current
				// balance.
				MaxWinBrainCreditLimit = StoreInventory.GetItemBalance("soft_currency") + (int)(credit*LastRandomCreditMultiplier);
				// Spins accumulate across purchases, unlike the limit.
				BrainSpinsLeft += spins;
				
				if(spins > 0 || credit > 0)
				{
					ScreenHolder.Instance.ShowScreen("PurchaseRewardPopup", new object[]{credit, spins});
				}
			}
		}

		private void DecideIfWinBrainActive()
		{
			// Below level 9, win mode is forced on for every spin. From level 9 on, win and risk
			// modes end once the game-state balance reaches the limit.
			if(GameModel.Instance._GameState.CurrentLevel.LevelID < 9)
				IsBrainActive = true;
			else if(IsBrainActive && GameModel.Instance._GameState.SoftCurrency >= MaxWinBrainCreditLimit)
			{
				IsBrainActive = false;
				IsRiskBrainActive = false;
			}
		}

		/// <summary>
		/// Runs on every spin after DecideIfWinBrainActive. It enters loss mode on a high balance,
		/// tracks loss since a snapshot, and sets MamZadelitMegawin once the loss reaches bet times
		/// LastMultiplier and a short countdown has passed.
		/// </summary>
		private void DecideIfLooseBrainActive(int bet)
		{
			int MAX_SESSION_WIN_MULTIPLIER_CURRENT = MAX_SESSION_WIN_MULTIPLIER;
			int MIN_SESSION_WIN_MULTIPLIER_CURRENT = MIN_SESSION_WIN_MULTIPLIER;
			
			if(bet >= 50000)
			{
				MAX_SESSION_WIN_MULTIPLIER_CURRENT = MAX_SESSION_WIN_MULTIPLIER_HIGH_BET;
				MIN_SESSION_WIN_MULTIPLIER_CURRENT = MIN_SESSION_WIN_MULTIPLIER_HIGH_BET;
			}
			
			// Win mode takes precedence: loss tracking is wiped and the snapshot restarts from the
			// current balance.
			if(IsBrainActive)
			{
				IsLooseBrainActive = false;
				
				CreditSinceLastRecount = GameModel.Instance._GameState.SoftCurrency;
				LastBet = 0;
				MamZadelitMegawin = false;
				PrehratyKredit = 0;
				MinSpinsOnLowBet = 0;
				
				return;
			}
			
			// Example: bet 100 with MAX 120 enters loss mode at a balance of 12000 or more. Once
			// on, it stays on regardless of balance.
			if(GameModel.Instance._GameState.SoftCurrency >= bet*MAX_SESSION_WIN_MULTIPLIER_CURRENT || IsLooseBrainActive)
			{
				// A fresh entry forces a new round, which draws a new snapshot and tier.
				if(!IsLooseBrainActive)
				{
					LastBet = 0;
				}
				
				if(LastBet == 0)
				{
					CreditSinceLastRecount = GameModel.Instance._GameState.SoftCurrency;
					
					// 86–99 (14%) gives 70, 66–85 (20%) gives 55, 36–65 (30%) gives 40, and 0–35
					// (36%) gives 25.
					int randomNum = Random.Range(0, 100);
					
					if(randomNum > 85)
					{
						LastMultiplier = 70;
					}
					else if(randomNum > 65)
					{
						LastMultiplier = 55;
					}
					else if(randomNum > 35)
					{
						LastMultiplier = 40;
					}
					else
					{
						LastMultiplier = 25;
					}
				}
				
				IsLooseBrainActive = true;
			}
			
			// Example: bet 100 with MIN 40 leaves loss mode at 4000 or less; the tracking below
			// still runs on this spin.
			if(GameModel.Instance._GameState.SoftCurrency <= bet*MIN_SESSION_WIN_MULTIPLIER_CURRENT)
			{
				IsLooseBrainActive = false;
			}
			
			PrehratyKredit = CreditSinceLastRecount - GameModel.Instance._GameState.SoftCurrency;
			
			// Recomputed only on a new round or a changed bet. Example: bet 100 at tier 40 sets a
			// target of 4000. A grown balance moves the snapshot up so that wins are not counted
			// as negative loss.
			if(LastBet != bet)
			{
				CreditToLooseMegaWin = bet*LastMultiplier;
				
				if(PrehratyKredit < 0)
				{
					CreditSinceLastRecount = GameModel.Instance._GameState.SoftCurrency;
				}
				
				if(PrehratyKredit >= CreditToLooseMegaWin && MinSpinsOnLowBet <= 0)
				{
					// Integer range, so the wait is 2 to 5 spins.
					MinSpinsOnLowBet = Random.Range(2, 6);
				}
			}
			
			// Flagging resets LastBet to 0, so the next spin starts a new round with a fresh
			// snapshot and tier. Otherwise LastBet keeps the block above from running again while
			// the bet is unchanged.
			if(PrehratyKredit >= CreditToLooseMegaWin && MinSpinsOnLowBet <= 1)
			{
				MamZadelitMegawin = true;
				PrehratyKredit = 0;
				LastBet = 0;
			}
			else
			{
				MamZadelitMegawin = false;
				LastBet = bet;
			}
			
			// Counts down on every spin and is clamped so it never goes below zero.
			MinSpinsOnLowBet--;
			
			if(MinSpinsOnLowBet < 0)
				MinSpinsOnLowBet = 0;
		}
		
		public IWinPrototypeVo GetWinPrototypeVoByBet(int bet, string levelId)
		{
			// Order matters: the loss check reads IsBrainActive as just updated.
			DecideIfWinBrainActive();
			DecideIfLooseBrainActive(bet);
			
			IWinPrototypeVo resultWinPrototypeVo = null;
			
			// A spin that would level up (unless at max level) always gets a losing prototype and
			// skips every override below.
			if(GameModel.Instance._GameState.Experience + ProfileScript.Instance.GetRewardExperienceByBet(bet) >= ProfileScript.Instance.NextLevel.NeedXp && !GameModel.Instance._GameState.CurrentLevel.IsMaxLevel)
			{
				resultWinPrototypeVo = WinPrototypes.Instance.GetRandomLoosePrototype(levelId);
			}
			else
			{
				// Precedence is win mode, then loss mode (a big win if flagged), then normal.
				if(IsBrainActive)
				{
					resultWinPrototypeVo = WinPrototypes.Instance.GetPrototypeByBrainType(WIN_EXPECTATION_BRAIN_WIN, levelId);
				}
				else if(IsLooseBrainActive)
				{
					if(MamZadelitMegawin)
					{
						resultWinPrototypeVo = GetLooseMegaWinByBetLevelId(bet, levelId);
					}
					else
					{
						resultWinPrototypeVo = WinPrototypes.Instance.GetPrototypeByBrainType(WIN_EXPECTATION_BRAIN_LOOSE, levelId);
					}
				}
				else
				{
					resultWinPrototypeVo = WinPrototypes.Instance.GetPrototypeByBrainType(WIN_EXPECTATION_BRAIN_CLASSIC, levelId);
				}

				if(GameModel.Instance._GameState.Experience < FIRST_MEGAWIN_EXPERIENCE && GameModel.Instance._GameState.Experience + ProfileScript.Instance.GetRewardExperienceByBet(bet) >= FIRST_MEGAWIN_EXPERIENCE && levelId == "Levels/Multiplay81")
				{
					resultWinPrototypeVo = WinPrototypes.Instance.GetRandomByWinMultiplier(30f, "Levels/Multiplay81");
				}
				
				// The level overrides run in sequence, and a later matching one replaces an
				// earlier result; each triggers on a specific per-slot spin counter value.
				if(levelId == "Levels/Books" && GameModel.Instance._GameState.SpinsOnSlot2Count == 4)
				{
					resultWinPrototypeVo = WinPrototypes.Instance.GetRandomByWinMultiplier(-1, levelId);
				}

				// Relies on every Books prototype being a BooksWinPrototypeVo; otherwise the
				// as-cast yields null and the property access throws.
				if(levelId == "Levels/Books" && GameModel.Instance._GameState.SpinsOnSlot2Count == 3 && (resultWinPrototypeVo as BooksWinPrototypeVo).PadliKnihy)
				{
					resultWinPrototypeVo = WinPrototypes.Instance.GetRandomLoosePrototype(levelId);
				}

				if(levelId == "Levels/Sizzling" && GameModel.Instance._GameState.SpinsOnSlot3Count == 4)
				{
					resultWinPrototypeVo = WinPrototypes.Instance.GetRandomByWinMultiplier(40f, levelId);
				}
				
				if(levelId == "Levels/ChipRunner" && GameModel.Instance._GameState.SpinsOnSlot4Count == 4)
				{
					resultWinPrototypeVo = WinPrototypes.Instance.GetRandomByWinMultiplier(-1f, levelId);
				}

				if(levelId == "Levels/Lucky" && GameModel.Instance._GameState.SpinsOnSlot5Count == 4)
				{
					resultWinPrototypeVo = WinPrototypes.Instance.GetRandomByWinMultiplier(-1f, levelId);
				}

				if(levelId == "Levels/JokerPlus2" && GameModel.Instance._GameState.SpinsOnSlot6Count == 5)
				{
					resultWinPrototypeVo = WinPrototypes.Instance.GetRandomByWinMultiplier(54f, levelId);
				}

				if(levelId == "Levels/JokerStrong" && GameModel.Instance._GameState.SpinsOnSlot7Count == 5)
				{
					resultWinPrototypeVo = WinPrototypes.Instance.GetRandomByWinMultiplier(-2f, levelId);
				}
			}

			return resultWinPrototypeVo;
		}

		/// <summary>
		/// Maps the loss tier to a fixed win multiplier per level. ChipRunner and Lucky sometimes
		/// choose between two values using Random.value. Any level not listed returns null, which
		/// GetWinPrototypeVoByBet returns unless a later override replaces it.
		/// </summary>
		private IWinPrototypeVo GetLooseMegaWinByBetLevelId(int bet, string levelId)
		{
			if(levelId == "Levels/Sizzling")
			{
				switch(LastMultiplier)
				{
				case 70:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(40f, levelId);
				case 55:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(30f, levelId);
				case 40:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(20f, levelId);
				default:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(10f, levelId);
				}
			}
			
			if(levelId == "Levels/Books")
			{
				switch(LastMultiplier)
				{
				case 70:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(-1f, levelId);
				case 55:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(20f, levelId);
				case 40:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(20f, levelId);
				default:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(10f, levelId);
				}
			}

			if(levelId == "Levels/ChipRunner")
			{
				switch(LastMultiplier)
				{
				case 70:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(40f, levelId);
				case 55:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(32f, levelId);
				case 40:
					if(Random.value >= 0.5f)
					{
						return WinPrototypes.Instance.GetRandomByWinMultiplier(20f, levelId);
					}
					else
					{
						return WinPrototypes.Instance.GetRandomByWinMultiplier(-1f, levelId);
					}
				default:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(12f, levelId);
				}
			}

			if(levelId == "Levels/Multiplay81")
			{
				switch(LastMultiplier)
				{
				case 70:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(40f, levelId);
				case 55:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(30f, levelId);
				case 40:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(20f, levelId);
				default:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(10f, levelId);
				}
			}

			if(levelId == "Levels/Lucky")
			{
				switch(LastMultiplier)
				{
				case 70:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(40f, levelId);
				case 55:
					if(Random.value >= 0.5f)
					{
						return WinPrototypes.Instance.GetRandomByWinMultiplier(30f, levelId);
					}
					else
					{
						return WinPrototypes.Instance.GetRandomByWinMultiplier(-1f, levelId);
					}
				case 40:
					if(Random.value >= 0.5f)
					{
						return WinPrototypes.Instance.GetRandomByWinMultiplier(20f, levelId);
					}
					else
					{
						return WinPrototypes.Instance.GetRandomByWinMultiplier(-1f, levelId);
					}
				default:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(10f, levelId);
				}
			}
			
			if(levelId == "Levels/JokerPlus2")
			{
				switch(LastMultiplier)
				{
				case 70:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(30f, levelId);
				case 55:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(27f, levelId);
				case 40:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(18f, levelId);
				default:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(12f, levelId);
				}
			}

			if(levelId == "Levels/JokerStrong")
			{
				switch(LastMultiplier)
				{
				case 70:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(40f, levelId);
				case 55:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(30f, levelId);
				case 40:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(20f, levelId);
				default:
					return WinPrototypes.Instance.GetRandomByWinMultiplier(10f, levelId);
				}
			}
			
			return null;
		}
	}
}
