/*
 * Serializable save-state record for one player: settings flags, currency and game-type balances,
 * bonus and offer timers, experience and current level, purchase lists and per-slot spin counters.
 * PlayerLevelVO is one row of the level table that ProfileScript builds and then stores here as
 * CurrentLevel.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.src.app.model
{
	[Serializable]
	public class GameStateVO
	{
		/// <summary>
		/// Each new instance gets a fresh random GUID string as its id.
		/// </summary>
		public string UserId = Guid.NewGuid().ToString();

		public int SessionCounter;

		public bool IsSoundEnabled = true;
		public bool IsMusicEnabled = true;

		public bool IsNotificationsEnabled = true;

		public int SoftCurrency;
		public int ActionGames;
		public int SuperGames;
		public int HyperGames;
		public int MegaGames;
		public int LuckySpins;
		public DateTime LastLuckyBonusGrabTime;

		public DateTime LastDailyBonusGrabTime;
		public int DailyBonusIndex = 1;

		public int Experience;
		/// <summary>
		/// Starts with LevelID 0, which matches no table row, so ProfileScript's start-up lookup
		/// falls back to level 1 and stores that table object here.
		/// </summary>
		public PlayerLevelVO CurrentLevel = new PlayerLevelVO();

		public int CurrentSelectedBet;

		public bool FirstTimeDealServed;
		public bool FirstTimeDealExpired;
		public DateTime FirstTimeDealExpirationTime;
		public int LastNotificationId;

		public int RateUsDialogShowCount;
		public bool RateUsDialogRated;

		public List<string> ProductOwnedIdList = new List<string>();//deprecated
		public List<string> FreeProductOwnedIdList = new List<string>();//deprecated
		public List<BoughtProductVO> ProductOwnedIdListAdvanced = new List<BoughtProductVO>();

		public List<CrossPromoItemVO> CrossPromoItems = new List<CrossPromoItemVO>();

		public DateTime SpecialOfferExpirationTime;

		public DateTime SpecialOfferWaitTime;

		public DateTime ApplicationFirstTimeStart;

		public int LuckyWheelMultiplier = 1;

		public int AdsMetagameIndex;

		/// <summary>
		/// Lifetime spin counts per slot; the CurrentSession set below counts the same spins.
		/// ProfileScript's AddExperience raises slots 1 to 7 by level path.
		/// </summary>
		public long SpinsOnSlot1Count ;
		public long SpinsOnSlot2Count;
		public long SpinsOnSlot3Count;
		public long SpinsOnSlot4Count;
		public long SpinsOnSlot5Count;
		public long SpinsOnSlot6Count;
		public long SpinsOnSlot7Count;
		public long SpinsOnSlot8Count;
		public long SpinsOnSlot9Count;
		public long SpinsOnSlot10Count;

		public long SpinsOnSlot1CountCurrentSession;
		public long SpinsOnSlot2CountCurrentSession;
		public long SpinsOnSlot3CountCurrentSession;
		public long SpinsOnSlot4CountCurrentSession;
		public long SpinsOnSlot5CountCurrentSession;
		public long SpinsOnSlot6CountCurrentSession;
		public long SpinsOnSlot7CountCurrentSession;
		public long SpinsOnSlot8CountCurrentSession;
		public long SpinsOnSlot9CountCurrentSession;
		public long SpinsOnSlot10CountCurrentSession;

		public bool NewUserTagForBanner;
	}

	[Serializable]
	public class PlayerLevelVO
	{
		public int LevelID;

		public int NeedXp;

		public int RewardCoins;

		public int UnlockTableId;

		public int MaxBet;

		public bool IsMaxLevel;

		public PlayerLevelVO()
		{

		}

		/// <summary>
		/// NeedXp is the total experience at which the level is reached, not the amount needed for
		/// that one step, since ProfileScript compares it with the running Experience total.
		/// </summary>
		public PlayerLevelVO(int levelId, int needXp, int rewardCoins, int unlockTableId, int maxBet, bool isMaxLevel = false)
		{
			LevelID = levelId;
			NeedXp = needXp;
			RewardCoins = rewardCoins;
			UnlockTableId = unlockTableId;
			MaxBet = maxBet;
			IsMaxLevel = isMaxLevel;
		}
	}
}
