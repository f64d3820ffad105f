/*
 * Collects per-play slot statistics and reports them as events through
 * MainContext.Instance.LogEvent. SlotPlayStart records the starting credit and level. Each spin's
 * record is built by AddBetWinStatVO and appended by SpinClicked, while other code adds to the
 * balance-change fields. SlotPlayEnd records the ending credit, then calls SendStats and
 * ClearStats in that order. Start runs once per component: it reports the per-slot session spin
 * counts kept in GameModel's game state, resets them and saves. Awake sets the static Instance so
 * other code can reach the statistics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game.common;
using UnityEngine;

namespace Assets.Main.src.app.components
{
    public class StatsScript : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the component that woke last; callers reach the statistics through it.
        /// </summary>
        public static StatsScript Instance;
        public string LevelID;
        /// <summary>
        /// One entry per spin of the current play, in spin order; SendStats reads the newest
        /// entries from the end.
        /// </summary>
        public List<BetWinStatVO> BetWinStatsList = new List<BetWinStatVO>();
        /// <summary>
        /// Built by AddBetWinStatVO and appended by SpinClicked; it starts as all zeros, so a spin
        /// with no prior AddBetWinStatVO is recorded with bet 0.
        /// </summary>
        public BetWinStatVO LastGeneratedBetWinStatVO = new BetWinStatVO(0, 0, 0, 0);
        /// <summary>
        /// These credit changes come from sources other than spins; SendStats sums them into
        /// BallanceChange and ClearStats zeroes them.
        /// </summary>
        public int DoubleUpBallanceChange;
        public int ActionGamesBallanceChange;
        public int AdsBallanceChange;
        public int ShopBallanceChange;
        public int LevelUpBallanceChange;
        /// <summary>
        /// Soft currency taken at SlotPlayStart and at SlotPlayEnd; SendStats reports both and
        /// places each in a range bucket.
        /// </summary>
        public int StartCredit;
        public int EndCredit;

        /// <summary>
        /// Total credit change computed by SendStats; a nonzero value alone is enough for a play to
        /// be reported.
        /// </summary>
        public int BallanceChange;
        public bool IsPlayMode = false;

        /// <summary>
        /// Resets play data after SlotPlayEnd has sent it; LevelID, BallanceChange and
        /// LastGeneratedBetWinStatVO keep their values until next overwritten.
        /// </summary>
        public void ClearStats()
        {
            IsPlayMode = false;
            BetWinStatsList = new List<BetWinStatVO>();
            DoubleUpBallanceChange = 0;
            ActionGamesBallanceChange = 0;
            AdsBallanceChange = 0;
            ShopBallanceChange = 0;
            LevelUpBallanceChange = 0;
            StartCredit = 0;
            EndCredit = 0;
        }

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            // Groups levels by tens: LevelID 37 gives 37 / 10.0 = 3.7, cast to 3, so the label
            // ends in " - 3".
            string levelBucket = "Chlievik - " + ((int)(GameModel.Instance._GameState.CurrentLevel.LevelID / 10.0f)).ToString();

            // Picks the slot with the most spins this session. The strict greater-than lets an
            // earlier slot keep a tie: with 5 spins each on slots 2 and 4, "Levels/Books" wins.
            // With no spins at all, the label stays "Levels/null".
            string mostPopularGame = "Levels/null";
            long mostPopularGameSpins = 0;
            if (GameModel.Instance._GameState.SpinsOnSlot1CountCurrentSession > mostPopularGameSpins)
            {
                mostPopularGameSpins = GameModel.Instance._GameState.SpinsOnSlot1CountCurrentSession;
                mostPopularGame = "Levels/Multiplay81";
            }
            if (GameModel.Instance._GameState.SpinsOnSlot2CountCurrentSession > mostPopularGameSpins)
            {
                mostPopularGameSpins = GameModel.Instance._GameState.SpinsOnSlot2CountCurrentSession;
                mostPopularGame = "Levels/Books";
            }
            if (GameModel.Instance._GameState.SpinsOnSlot3CountCurrentSession > mostPopularGameSpins)
            {
                mostPopularGameSpins = GameModel.Instance._GameState.SpinsOnSlot3CountCurrentSession;
                mostPopularGame = "Levels/Sizzling";
            }
            if (GameModel.Instance._GameState.SpinsOnSlot4CountCurrentSession > mostPopularGameSpins)
            {
                mostPopularGameSpins = GameModel.Instance._GameState.SpinsOnSlot4CountCurrentSession;
                mostPopularGame = "Levels/ChipRunner";
            }
            if (GameModel.Instance._GameState.SpinsOnSlot5CountCurrentSession > mostPopularGameSpins)
            {
                mostPopularGameSpins = GameModel.Instance._GameState.SpinsOnSlot5CountCurrentSession;
                mostPopularGame = "Levels/Lucky";
            }
            if (GameModel.Instance._GameState.SpinsOnSlot6CountCurrentSession > mostPopularGameSpins)
            {
                mostPopularGameSpins = GameModel.Instance._GameState.SpinsOnSlot6CountCurrentSession;
                mostPopularGame = "Levels/JokerPlus2";
            }
            if (GameModel.Instance._GameState.SpinsOnSlot7CountCurrentSession > mostPopularGameSpins)
            {
                mostPopularGameSpins = GameModel.Instance._GameState.SpinsOnSlot7CountCurrentSession;
                mostPopularGame = "Levels/JokerStrong";
            }

            // Sent every time with value 1, even when no slot was played.
            MainContext.Instance.LogEvent("SLOT - najhranejsi mat", levelBucket, mostPopularGame, 1);

            // Per-slot counts are reported only for slots that were spun this session.
            if (GameModel.Instance._GameState.SpinsOnSlot1CountCurrentSession > 0)
            {
                MainContext.Instance.LogEvent("SLOT - pocet otocov na mate", levelBucket, "Levels/Multiplay81", GameModel.Instance._GameState.SpinsOnSlot1CountCurrentSession);
            }
            if (GameModel.Instance._GameState.SpinsOnSlot2CountCurrentSession > 0)
            {
                MainContext.Instance.LogEvent("SLOT - pocet otocov na mate", levelBucket, "Levels/Books", GameModel.Instance._GameState.SpinsOnSlot2CountCurrentSession);
            }
            if (GameModel.Instance._GameState.SpinsOnSlot3CountCurrentSession > 0)
            {
                MainContext.Instance.LogEvent("SLOT - pocet otocov na mate", levelBucket, "Levels/Sizzling", GameModel.Instance._GameState.SpinsOnSlot3CountCurrentSession);
            }
            if (GameModel.Instance._GameState.SpinsOnSlot4CountCurrentSession > 0)
            {
                MainContext.Instance.LogEvent("SLOT - pocet otocov na mate", levelBucket, "Levels/ChipRunner", GameModel.Instance._GameState.SpinsOnSlot4CountCurrentSession);
            }
            if (GameModel.Instance._GameState.SpinsOnSlot5CountCurrentSession > 0)
            {
                MainContext.Instance.LogEvent("SLOT - pocet otocov na mate", levelBucket, "Levels/Lucky", GameModel.Instance._GameState.SpinsOnSlot5CountCurrentSession);
            }
            if (GameModel.Instance._GameState.SpinsOnSlot6CountCurrentSession > 0)
            {
                MainContext.Instance.LogEvent("SLOT - pocet otocov na mate", levelBucket, "Levels/JokerPlus2", GameModel.Instance._GameState.SpinsOnSlot6CountCurrentSession);
            }
            if (GameModel.Instance._GameState.SpinsOnSlot7CountCurrentSession > 0)
            {
                MainContext.Instance.LogEvent("SLOT - pocet otocov na mate", levelBucket, "Levels/JokerStrong", GameModel.Instance._GameState.SpinsOnSlot7CountCurrentSession);
            }

            // Counts are cleared only after both kinds of report have read them, and the Save
            // below persists the reset so the next session starts from zero.
            GameModel.Instance._GameState.SpinsOnSlot1CountCurrentSession = 0;
            GameModel.Instance._GameState.SpinsOnSlot2CountCurrentSession = 0;
            GameModel.Instance._GameState.SpinsOnSlot3CountCurrentSession = 0;
            GameModel.Instance._GameState.SpinsOnSlot4CountCurrentSession = 0;
            GameModel.Instance._GameState.SpinsOnSlot5CountCurrentSession = 0;
            GameModel.Instance._GameState.SpinsOnSlot6CountCurrentSession = 0;
            GameModel.Instance._GameState.SpinsOnSlot6CountCurrentSession = 0;
            GameModel.Instance._GameState.SpinsOnSlot7CountCurrentSession = 0;

            GameModel.Instance.Save();
        }

        void HandlerSignalOnMarkerPurchase(string obj, bool isFreeBuy)
        {
        }

        /// <summary>
        /// Builds, but does not store, the record that SpinClicked appends. With bet 100 and
        /// multiplier 2.5, the win is 250 and the change is 250 - 100 = 150; with multiplier 0 the
        /// change is -100. The int casts drop any fraction, so bet 3 at 1.5 wins 4.
        /// </summary>
        public void AddBetWinStatVO(int bet, IWinPrototypeVo prot)
        {
            LastGeneratedBetWinStatVO = new BetWinStatVO(bet, prot.BetWinMultiplier, (int)(bet * prot.BetWinMultiplier), (int)(bet * prot.BetWinMultiplier) - bet);
        }

        /// <summary>
        /// Appends the record prepared by AddBetWinStatVO; calling this twice without a new
        /// AddBetWinStatVO appends the same object again.
        /// </summary>
        public void SpinClicked()
        {
            BetWinStatsList.Add(LastGeneratedBetWinStatVO);
        }

        /// <summary>
        /// Begins a play: sets play mode and takes the starting credit and level id that SendStats
        /// later reports.
        /// </summary>
        public void SlotPlayStart()
        {
            IsPlayMode = true;
            StartCredit = GameModel.Instance._GameState.SoftCurrency;
            LevelID = LevelScreenView.Instance._currentLevelID;
        }

		/// <summary>
		/// The order matters: EndCredit must be set before SendStats reads it, and ClearStats must
		/// run after SendStats so the data is sent before it is reset.
		/// </summary>
		public void SlotPlayEnd()
		{
			EndCredit = GameModel.Instance._GameState.SoftCurrency;
			SendStats();
			ClearStats();

		}

        public void SendStats()
        {
            // With no MainContext nothing is reported, yet SlotPlayEnd still clears the data
            // afterwards.
            if (MainContext.Instance == null)
            {
                return;
            }
            // Spin changes of 150 and -100 plus a DoubleUp change of 20 give 150 - 100 + 20 = 70.
            BallanceChange = BetWinStatsList.Sum(x => x.CreditsBallanceChange) + DoubleUpBallanceChange + ActionGamesBallanceChange + AdsBallanceChange + ShopBallanceChange + LevelUpBallanceChange;
            // Builds a JSON-like object by hand; each field ends with a comma and a space, and the
            // closing brace follows Last10Bets.
            StringBuilder sb = new StringBuilder("{");
            // The s format writes local time as yyyy-MM-ddTHH:mm:ss.
            sb.AppendFormat("\"LocalTime\": \"{0:s}\", ", DateTime.Now);
            sb.AppendFormat("\"Level\": \"{0}\", ", LevelID);
            sb.AppendFormat("\"StartCredit\": {0}, ", StartCredit);
            sb.AppendFormat("\"EndCredit\": {0}, ", EndCredit);
            sb.AppendFormat("\"BallanceChange\": {0}, ", BallanceChange);
            // SpinsBC is the spin-only part of BallanceChange.
            sb.AppendFormat("\"SpinsBC\": {0}, ", BetWinStatsList.Sum(x => x.CreditsBallanceChange));

            sb.AppendFormat("\"DoubleUpBC\": {0}, ", DoubleUpBallanceChange);
            sb.AppendFormat("\"AGBC\": {0}, ", ActionGamesBallanceChange);
            sb.AppendFormat("\"AdsBC\": {0}, ", AdsBallanceChange);
            sb.AppendFormat("\"ShopBC\": {0}, ", ShopBallanceChange);
            sb.AppendFormat("\"LUpBC\": {0}, ", LevelUpBallanceChange);
            sb.AppendFormat("\"SumCreditWinOnSpin\": {0}, ", BetWinStatsList.Sum(x => x.CreditsWin));
            // For each bet value in ProfileScript's BetList, counts the spins made at that bet,
            // giving entries like {"100":3}.
            sb.Append("\"BetCounter\":[");
            foreach (var bet in ProfileScript.Instance.BetList)
            {
                sb.Append("{");
                sb.AppendFormat("\"{0}\":{1}", bet, BetWinStatsList.Count(x => x.Bet == bet));
                sb.Append("},");

            }
            // Drops the comma after the last entry.
            sb.Length--;
            sb.Append("], ");
            sb.Append("\"Last10Bets\":[");
            // Lists bets newest first and stops after 10: with 12 spins, indices 11 down to 2 are
            // written.
            int count = 10;
            if (BetWinStatsList.Count > 0)
            {
                for (int i = BetWinStatsList.Count - 1; i >= 0; i--)
                {
                    sb.AppendFormat("{0},", BetWinStatsList[i].Bet);
                    count--;
                    if (count <= 0)
                    {
                        break;
                    }
                }
                // Removes the trailing comma; this runs only when at least one bet was written.
                sb.Length--;
            }
            sb.Append("] }");
            // A play with no spins and no net change is not reported.
            if (BetWinStatsList.Count > 0 || BallanceChange != 0)
            {
				// The full stats text is sent with the user id, and BallanceChange as the value.
				MainContext.Instance.LogEvent("SLOT - play end stats", GameModel.Instance._GameState.UserId, sb.ToString(), BallanceChange);
				// StartCredit goes into one bucket by inclusive lower bound: 75000 lands in
				// "50000-100000", exactly 100000 in "100000 - 1000000 ", and anything under 500,
				// negative values included, in " 0-500". Each report prefixes the user id in
				// parentheses.
				if ( StartCredit >= 1000000 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end startCredit", "1000000 + ", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), StartCredit);
				}
				else if ( StartCredit >= 100000 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end startCredit", "100000 - 1000000 ", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), StartCredit);
				}
				else if ( StartCredit >= 50000 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end startCredit", "50000-100000", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), StartCredit);
				}
				else if ( StartCredit >= 10000 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end startCredit", "10000-50000", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), StartCredit);
				}
				else if ( StartCredit >= 5000 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end startCredit", "5000-10000", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), StartCredit);
				}
				else if ( StartCredit >= 1000 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end startCredit", "1000-5000", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), StartCredit);
				}
				else if ( StartCredit >= 500 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end startCredit", " 500-1000", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), StartCredit);
				}
				else
				{
                    MainContext.Instance.LogEvent("SLOT - play end startCredit", " 0-500", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), StartCredit);
				}
				// EndCredit uses the same bucket bounds as StartCredit, so one play's start and
				// end can fall in different buckets.
				if ( EndCredit >= 1000000 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end endCredit", "1000000 + ", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), EndCredit);
				}
				else if ( EndCredit >= 100000 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end endCredit", "100000 - 1000000 ", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), EndCredit);
				}
				else if ( EndCredit >= 50000 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end endCredit", "50000-100000", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), EndCredit);
				}
				else if ( EndCredit >= 10000 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end endCredit", "10000-50000", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), EndCredit);
				}
				else if ( EndCredit >= 5000 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end endCredit", "5000-10000", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), EndCredit);
				}
				else if ( EndCredit >= 1000 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end endCredit", "1000-5000", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), EndCredit);
				}
				else if ( EndCredit >= 500 )
				{
                    MainContext.Instance.LogEvent("SLOT - play end endCredit", " 500-1000", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), EndCredit);
				}
				else
				{
                    MainContext.Instance.LogEvent("SLOT - play end endCredit", " 0-500", "(" + GameModel.Instance._GameState.UserId + ") " + sb.ToString(), EndCredit);
				}
            }
        }
    }

}
