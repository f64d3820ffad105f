/*
 * Keeps the player's level progression for the game model. On Awake it builds a fixed 150-row
 * level table, snaps the saved level and experience onto it, and works out the next and previous
 * rows. Each spin is reported through AddExperience, which adds experience, counts the spin per
 * slot, saves, and lets RecountLevel move the player up through every row whose threshold is
 * reached. GetRewardExperienceByBet turns a bet into experience, with a cap from level 5 on. All
 * state lives in GameModel.Instance._GameState, which must exist before Awake runs, and listeners
 * learn of changes through SignalExperienceChanged.
 */
using System;
using System.Collections.Generic;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.model
{
	/// <summary>
	/// A single instance is expected: Awake overwrites the static Instance with whichever object
	/// woke last.
	/// </summary>
	public class ProfileScript : MonoBehaviour
	{

		/// <summary>
		/// Dispatched after experience or level changes; it carries no arguments, so listeners read
		/// the values from the game state.
		/// </summary>
		public Signal SignalExperienceChanged = new Signal();
		public static ProfileScript Instance;

		/// <summary>
		/// Row the player is working towards; at the top level it is the current row itself, so
		/// both bounds match.
		/// </summary>
		public PlayerLevelVO NextLevel;
		/// <summary>
		/// Row below the current one, or level 1 itself while the player is on level 1.
		/// </summary>
		public PlayerLevelVO PrewLevel;
		public List<PlayerLevelVO> PlayerLevelList = new List<PlayerLevelVO>();

		public List<int> BetList;

		/// <summary>
		/// Upper bounds of the three lower bet ranges; BetList and the level table use them as bet
		/// steps.
		/// </summary>
		public const int AG_HORNA_HRANICA_STAVKY = 100; //BET 1-30
		public const int SG_HORNA_HRANICA_STAVKY = 1000; //BET 40-500
		public const int HG_HORNA_HRANICA_STAVKY = 10000; //BET 1000-5000
		public const int AG_MIN_KREDIT = 300; // = AG_HORNA_HRANICA_STAVKY * 3
		public const int SG_MIN_KREDIT = 3000; // = SG_HORNA_HRANICA_STAVKY * 3	
		public const int HG_MIN_KREDIT = 30000; // = HG_HORNA_HRANICA_STAVKY * 3
		public const int MG_MIN_KREDIT = 300000; //BET 20'000 - 100'000 MG_MIN_KREDIT = MG_MAX_BET * 3		
		public const int AG_HODNOTA_V_KREDITOCH = 300;// 500x
		public const int SG_HODNOTA_V_KREDITOCH = 3000;// 250x
		public const int HG_HODNOTA_V_KREDITOCH = 30000;// 100x
		public const int MG_HODNOTA_V_KREDITOCH = 300000;// 50x

		public const int BIG_WIN_MULTIPLIER_MIN = 10;
		public const int MEGA_WIN_MULTIPLIER_MIN = 20;

		void Awake()
		{
			Instance = this;

			// These bets match the MaxBet steps in the level table.
			BetList = new List<int> { 10, 20, 30, 40, 50, AG_HORNA_HRANICA_STAVKY, 200, 300, 400, 500, SG_HORNA_HRANICA_STAVKY, 2000, 3000, 4000, 5000, HG_HORNA_HRANICA_STAVKY, 20000, 30000, 40000, 50000, 100000 };

			// The table must exist before RecountLevelOnStart, which looks the saved level up in
			// it and indexes it by LevelID.
			InitPlayerLevelList();

			RecountLevelOnStart();
		}

		/// <summary>
		/// Called with the experience for one spin and the loaded level's resource path. Experience
		/// is added only while the next row is not the top level; the spin counters and the save
		/// happen either way, then RecountLevel applies any level-ups. The signal can fire twice
		/// per call: once here and once from RecountLevel.
		/// </summary>
		public void AddExperience(int experience, string levelId)
		{
			if(!NextLevel.IsMaxLevel)
			{
				GameModel.Instance._GameState.Experience += experience;
				SignalExperienceChanged.Dispatch();
			}
			// Only these seven paths map to counters; any other path changes no counter, and slots
			// 8 to 10 are never raised here.
			switch (levelId)
			{
				// Keys are level resource paths as passed by the caller; the string match is exact
				// and case-sensitive.
				case "Levels/Multiplay81":
					GameModel.Instance._GameState.SpinsOnSlot1Count++;
					GameModel.Instance._GameState.SpinsOnSlot1CountCurrentSession++;
					break;
				case "Levels/Books":
					GameModel.Instance._GameState.SpinsOnSlot2Count++;
					GameModel.Instance._GameState.SpinsOnSlot2CountCurrentSession++;
					break;
				case "Levels/Sizzling":
					GameModel.Instance._GameState.SpinsOnSlot3Count++;
					GameModel.Instance._GameState.SpinsOnSlot3CountCurrentSession++;
					break;
				case "Levels/ChipRunner":
					GameModel.Instance._GameState.SpinsOnSlot4Count++;
					GameModel.Instance._GameState.SpinsOnSlot4CountCurrentSession++;
					break;
				case "Levels/Lucky":
					GameModel.Instance._GameState.SpinsOnSlot5Count++;
					GameModel.Instance._GameState.SpinsOnSlot5CountCurrentSession++;
					break;
				case "Levels/JokerPlus2":
					GameModel.Instance._GameState.SpinsOnSlot6Count++;
					GameModel.Instance._GameState.SpinsOnSlot6CountCurrentSession++;
					break;
				case "Levels/JokerStrong":
					GameModel.Instance._GameState.SpinsOnSlot7Count++;
					GameModel.Instance._GameState.SpinsOnSlot7CountCurrentSession++;
					break;
				default:
					break;
			}
			// Saved before RecountLevel so the new experience is stored even when no level is
			// gained; each unlock saves again.
			GameModel.Instance.Save();

			// RecountLevel reads the experience just added, so it must run after the addition.
			RecountLevel();
		}

		/// <summary>
		/// Maps each bet step from BetList to a fixed experience reward; any other bet, including
		/// anything above 100000, gets 250.
		/// </summary>
		public int GetRewardExperienceByBet(int bet)
		{
			var reward = 250;

			if (bet == 10)
				reward = 10;
			else if (bet == 20)
				reward = 15;
			else if (bet == 30)
				reward = 20;
			else if (bet == 40)
				reward = 25;
			else if (bet == 50)
				reward = 30;
			else if (bet == AG_HORNA_HRANICA_STAVKY)
				reward = 50;
			else if (bet == 200)
				reward = 80;
			else if (bet == 300)
				reward = 110;
			else if (bet == 400)
				reward = 140;
			else if (bet == 500)
				reward = 170;
			else if (bet == SG_HORNA_HRANICA_STAVKY)
				reward = 270;
			else if (bet == 2000)
				reward = 400;
			else if (bet == 3000)
				reward = 530;
			else if (bet == 4000)
				reward = 660;
			else if (bet == 5000)
				reward = 790;
			else if (bet == HG_HORNA_HRANICA_STAVKY)
				reward = 1200;
			else if (bet == 20000)
				reward = 1500;
			else if (bet == 30000)
				reward = 1800;
			else if (bet == 40000)
				reward = 2100;
			else if (bet == 50000)
				reward = 2400;
			else if (bet == 100000)
				reward = 3000;


			// From level 5 on, one spin may give at most a tenth of the XP gap between the current
			// and the next row, using integer division. Example: on level 5 (600) with level 6 at
			// 1100 the cap is 500 / 10 = 50, so a bet of 200 gives 50 instead of 80. At the top
			// level the gap is zero, so the reward becomes 0.
			if (GameModel.Instance._GameState.CurrentLevel.LevelID >= 5)
			{
				var maxRewardForXpRange = (NextLevel.NeedXp - GameModel.Instance._GameState.CurrentLevel.NeedXp) /10;
				if (reward > maxRewardForXpRange)
				{
					reward = maxRewardForXpRange;
				}
			}

			return reward;
		}

		/// <summary>
		/// Overwrites experience without clamping and without RecountLevel, so the level stays as
		/// it is until the next AddExperience or RecountLevel call.
		/// </summary>
		public void SetExperience(int newExperience)
		{
			GameModel.Instance._GameState.Experience =	newExperience;

			GameModel.Instance.Save();

			SignalExperienceChanged.Dispatch();
		}

		//na startu kontrola, pokial bola zvysena N levela != max level
		private void RecountLevelOnStart()
		{
			// Replaces the saved copy of the level with the table object of the same id; an
			// unknown id, such as the default 0, falls back to level 1. From here on CurrentLevel
			// and the table row are one object, so the IsMaxLevel writes below also change the
			// row.
			var currentLevel = GetLevelById(GameModel.Instance._GameState.CurrentLevel.LevelID);
			GameModel.Instance._GameState.CurrentLevel = currentLevel;

			// List index i holds LevelID i + 1, so indexing by LevelID gives the next row: on
			// level 7 NextLevel is index 7, which is level 8.
			if (GameModel.Instance._GameState.CurrentLevel.LevelID < PlayerLevelList.Count)
			{
				GameModel.Instance._GameState.CurrentLevel.IsMaxLevel = false;
				NextLevel = PlayerLevelList[GameModel.Instance._GameState.CurrentLevel.LevelID];
			}
			else
			{
				//Max Level
				GameModel.Instance._GameState.CurrentLevel.IsMaxLevel = true;
				// On level 150 the index LevelID - 1 is the current row itself, which is flagged
				// as the top level.
				NextLevel = PlayerLevelList[GameModel.Instance._GameState.CurrentLevel.LevelID - 1];
				NextLevel.IsMaxLevel = true;
			}
			// Index LevelID - 2 is the row below; on level 1 both branches end up at index 0.
			if (GameModel.Instance._GameState.CurrentLevel.LevelID > 1)
			{
				PrewLevel = PlayerLevelList[GameModel.Instance._GameState.CurrentLevel.LevelID - 2];
			}
			else
			{
				PrewLevel = PlayerLevelList[GameModel.Instance._GameState.CurrentLevel.LevelID - 1];//prva hra

			}
			// Clamps saved experience into the current level's range: below its threshold it is
			// raised to it, and at or above the next threshold it is reset to the current one.
			// Example: on level 3 (140, next 300) a saved 90 becomes 140 and a saved 310 also
			// becomes 140. On the top level both thresholds match, so experience always ends at
			// the current NeedXp.
			if (GameModel.Instance._GameState.Experience < GameModel.Instance._GameState.CurrentLevel.NeedXp)
			{
				GameModel.Instance._GameState.Experience = GameModel.Instance._GameState.CurrentLevel.NeedXp;
			}

			if (GameModel.Instance._GameState.Experience >= NextLevel.NeedXp)
			{
				GameModel.Instance._GameState.Experience = GameModel.Instance._GameState.CurrentLevel.NeedXp;
			}
			SignalExperienceChanged.Dispatch();
			// Saved after clamping so the corrected level and experience persist.
			GameModel.Instance.Save();
		}

		/// <summary>
		/// Promotes the player to every row whose threshold the current experience reaches, then
		/// recomputes NextLevel and PrewLevel the same way as at start.
		/// </summary>
		public void RecountLevel()
		{
			// Rows are in ascending LevelID and NeedXp order and the test compares against the
			// level just unlocked, so skipped levels are unlocked one by one. Example: on level 2
			// with 320 experience, level 3 (140) and level 4 (300) are unlocked in turn and level
			// 5 (600) is not.
			for (int i = 0; i < PlayerLevelList.Count; i++)
			{
				if (PlayerLevelList[i].NeedXp <= GameModel.Instance._GameState.Experience && PlayerLevelList[i].LevelID > GameModel.Instance._GameState.CurrentLevel.LevelID)
				{
					UnlockLevel(PlayerLevelList[i]);
				}
			}
			// Same next-row rule as at start: index LevelID is the next level, and on level 150
			// the current row is reused and flagged.
			if (GameModel.Instance._GameState.CurrentLevel.LevelID < PlayerLevelList.Count)
			{
				GameModel.Instance._GameState.CurrentLevel.IsMaxLevel = false;
				NextLevel = PlayerLevelList[GameModel.Instance._GameState.CurrentLevel.LevelID];
				SignalExperienceChanged.Dispatch();
			}
			else
			{
				//Max Level
				GameModel.Instance._GameState.CurrentLevel.IsMaxLevel = true;
				NextLevel = PlayerLevelList[GameModel.Instance._GameState.CurrentLevel.LevelID - 1];
				NextLevel.IsMaxLevel = true;
				SignalExperienceChanged.Dispatch();
			}
			// PrewLevel as at start: the row below, or level 1 itself on level 1.
			if (GameModel.Instance._GameState.CurrentLevel.LevelID > 1)
			{
				PrewLevel = PlayerLevelList[GameModel.Instance._GameState.CurrentLevel.LevelID - 2];
			}
			else
			{
				PrewLevel = PlayerLevelList[GameModel.Instance._GameState.CurrentLevel.LevelID - 1];//prva hra

			}
		}

		/// <summary>
		/// Makes the row the current level and saves at once; every unlocked level except level 1
		/// also triggers a level-up on the running slot, if one is loaded.
		/// </summary>
		private void UnlockLevel(PlayerLevelVO level)
		{
			GameModel.Instance._GameState.CurrentLevel = level;
			GameModel.Instance.Save();

			if (level.LevelID == 1)
				return;
			// Both the level screen and its loaded level object must be present; otherwise the
			// level changes without a level-up call.
			if (LevelScreenView.Instance != null && LevelScreenView.Instance._currentLevel != null)
			{
				var eng = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>();
				eng.SetLevelUp();
			}

		}

		/// <summary>
		/// Linear search by LevelID; returns the first row, level 1, when no row matches.
		/// </summary>
		private PlayerLevelVO GetLevelById(int id )
		{
			foreach (PlayerLevelVO level in PlayerLevelList)
			{
				if (level.LevelID == id)
				{
					return level;
				}
			}
			return PlayerLevelList[0];
		}

		private static Dictionary<string, int> leaders;

		/// <summary>
		/// Builds the level table: 150 rows with LevelID 1 to 150 at indexes 0 to 149 and rising
		/// NeedXp, which the index arithmetic elsewhere depends on. Each row's MaxBet is one of the
		/// BetList steps, and the last row becomes the top level only through the count check,
		/// since every row is created with isMaxLevel false.
		/// </summary>
		private void InitPlayerLevelList()
		{
			// Replaces any list assigned in the Inspector or by the field initializer.
			PlayerLevelList = new List<PlayerLevelVO>();
			PlayerLevelList.Add(new PlayerLevelVO(1, 0, 0, 1, 10, false));//bet 10
			PlayerLevelList.Add(new PlayerLevelVO(2, 50, 400, 1, 20, false));
			PlayerLevelList.Add(new PlayerLevelVO(3, 140, 450, 1, 30, false));
			PlayerLevelList.Add(new PlayerLevelVO(4, 300, 500, 1, 40, false));
			PlayerLevelList.Add(new PlayerLevelVO(5, 600, 550, 1, 50, false));
			PlayerLevelList.Add(new PlayerLevelVO(6, 1100, 600, 1, AG_HORNA_HRANICA_STAVKY, false));//100 vsetky AG
			PlayerLevelList.Add(new PlayerLevelVO(7, 2100, 650, 1, 200, false));
			PlayerLevelList.Add(new PlayerLevelVO(8, 3200, 700, 1, 300, false)); 
			PlayerLevelList.Add(new PlayerLevelVO(9, 4450, 750, 1, 400, false));
			PlayerLevelList.Add(new PlayerLevelVO(10, 5900, 800, 2, 400, false));
			PlayerLevelList.Add(new PlayerLevelVO(11, 7600, 850, 2, 500, false));
			PlayerLevelList.Add(new PlayerLevelVO(12, 9600, 900, 2, SG_HORNA_HRANICA_STAVKY, false));
			PlayerLevelList.Add(new PlayerLevelVO(13, 11950, 950, 2, 2000, false));
			PlayerLevelList.Add(new PlayerLevelVO(14, 14700, 1000, 2, 3000, false));
			PlayerLevelList.Add(new PlayerLevelVO(15, 17900, 1050, 2, 4000, false));
			PlayerLevelList.Add(new PlayerLevelVO(16, 21600, 1100, 2, 5000, false));
			PlayerLevelList.Add(new PlayerLevelVO(17, 25850, 1150, 2, HG_HORNA_HRANICA_STAVKY, false));
			PlayerLevelList.Add(new PlayerLevelVO(18, 30700, 1200, 2, 20000, false));
			PlayerLevelList.Add(new PlayerLevelVO(19, 36200, 1250, 2, 30000, false));
			PlayerLevelList.Add(new PlayerLevelVO(20, 42400, 1300, 3, 30000, false));
			PlayerLevelList.Add(new PlayerLevelVO(21, 49350, 1350, 3, 40000, false));
			PlayerLevelList.Add(new PlayerLevelVO(22, 57100, 1400, 3, 50000, false));
			PlayerLevelList.Add(new PlayerLevelVO(23, 65700, 1450, 3, 100000, false));//100000
			PlayerLevelList.Add(new PlayerLevelVO(24, 75200, 1500, 3, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(25, 85650, 1550, 3, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(26, 97100, 1600, 3, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(27, 109600, 1650, 3, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(28, 123200, 1700, 3, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(29, 137950, 1750, 3, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(30, 153900, 1800, 4, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(31, 171100, 1850, 4, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(32, 189600, 1900, 4, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(33, 209450, 1950, 4, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(34, 230700, 2000, 4, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(35, 253400, 2050, 4, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(36, 277600, 2100, 4, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(37, 303350, 2150, 4, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(38, 330700, 2200, 4, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(39, 359700, 2250, 4, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(40, 390400, 2300, 5, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(41, 422850, 2350, 5, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(42, 457100, 2400, 5, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(43, 493200, 2450, 5, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(44, 531200, 2500, 5, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(45, 571150, 2550, 5, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(46, 613100, 2600, 5, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(47, 657100, 2650, 5, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(48, 703200, 2700, 5, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(49, 751450, 2750, 5, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(50, 801900, 2800, 6, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(51, 854600, 2850, 6, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(52, 909600, 2900, 6, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(53, 966950, 2950, 6, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(54, 1026700, 3000, 6, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(55, 1088900, 3050, 6, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(56, 1153600, 3100, 6, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(57, 1220850, 3150, 6, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(58, 1290700, 3200, 6, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(59, 1363200, 3250, 6, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(60, 1438400, 3300, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(61, 1516350, 3350, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(62, 1597100, 3400, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(63, 1680700, 3450, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(64, 1767200, 3500, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(65, 1856650, 3550, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(66, 1949100, 3600, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(67, 2044600, 3650, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(68, 2143200, 3700, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(69, 2244950, 3750, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(70, 2349900, 3800, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(71, 2458100, 3850, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(72, 2569600, 3900, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(73, 2684450, 3950, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(74, 2802700, 4000, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(75, 2924400, 4050, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(76, 3049600, 4100, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(77, 3178350, 4150, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(78, 3310700, 4200, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(79, 3446700, 4250, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(80, 3586400, 4300, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(81, 3729850, 4350, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(82, 3877100, 4400, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(83, 4028200, 4450, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(84, 4183200, 4500, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(85, 4342150, 4550, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(86, 4505100, 4600, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(87, 4672100, 4650, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(88, 4843200, 4700, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(89, 5018450, 4750, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(90, 5197900, 4800, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(91, 5381600, 4850, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(92, 5569600, 4900, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(93, 5761950, 4950, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(94, 5958700, 5000, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(95, 6159900, 5050, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(96, 6365600, 5100, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(97, 6575850, 5150, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(98, 6790700, 5200, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(99, 7010200, 5250, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(100, 7234400, 5300, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(101, 7463350, 5350, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(102, 7697100, 5400, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(103, 7935700, 5450, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(104, 8179200, 5500, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(105, 8427650, 5550, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(106, 8681100, 5600, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(107, 8939600, 5650, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(108, 9203200, 5700, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(109, 9471950, 5750, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(110, 9745900, 5800, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(111, 10025100, 5850, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(112, 10309600, 5900, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(113, 10599450, 5950, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(114, 10894700, 6000, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(115, 11195400, 6050, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(116, 11501600, 6100, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(117, 11813350, 6150, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(118, 12130700, 6200, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(119, 12453700, 6250, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(120, 12782400, 6300, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(121, 13116850, 6350, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(122, 13457100, 6400, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(123, 13803200, 6450, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(124, 14155200, 6500, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(125, 14513150, 6550, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(126, 14877100, 6600, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(127, 15247100, 6650, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(128, 15623200, 6700, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(129, 16005450, 6750, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(130, 16393900, 6800, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(131, 16788600, 6850, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(132, 17189600, 6900, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(133, 17596950, 6950, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(134, 18010700, 7000, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(135, 18430900, 7050, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(136, 18857600, 7100, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(137, 19290850, 7150, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(138, 19730700, 7200, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(139, 20177200, 7250, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(140, 20630400, 7300, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(141, 21090350, 7350, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(142, 21557100, 7400, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(143, 22030700, 7450, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(144, 22511200, 7500, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(145, 22998650, 7550, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(146, 23493100, 7600, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(147, 23994600, 7650, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(148, 24503200, 7700, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(149, 25018950, 7750, 7, 100000, false));
			PlayerLevelList.Add(new PlayerLevelVO(150, 25541900, 7800, 7, 100000, false));
		}
	}

}
