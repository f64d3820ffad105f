using System;
using Assets.Main.src.app.model;
using UnityEngine;

namespace Assets.Main.src.app.screens.dailyBonus
{
    /// <summary>
    /// Scene singleton for the timed bonuses: the daily bonus and the free lucky-wheel spin, each
    /// ready again a fixed time after it was last taken (times in GameState, UTC), and the
    /// out-of-cash flow of the slots.
    /// </summary>
    public class BonusControllerScript : MonoBehaviour
    {
        public const double DAILY_BONUS_INTERVAL_SECONDS = 24 * 60 * 60;

        public const double LUCKY_BONUS_INTERVAL_SECONDS = 3 * 60 * 60;

        /// <summary>
        /// Set in Awake; the last awakened instance wins.
        /// </summary>
        public static BonusControllerScript Instance;

        /// <summary>
        /// Seconds until the daily bonus can be collected, 0 when it can.
        /// </summary>
        public double DailyBonusTimeRemaining
        {
            get { return TimeRemaining(GameModel.Instance._GameState.LastDailyBonusGrabTime, DAILY_BONUS_INTERVAL_SECONDS); }
        }

        /// <summary>
        /// Seconds until the free lucky-wheel spin is ready, 0 when it is.
        /// </summary>
        public double LuckyTimeRemaining
        {
            get { return TimeRemaining(GameModel.Instance._GameState.LastLuckyBonusGrabTime, LUCKY_BONUS_INTERVAL_SECONDS); }
        }

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// The balance is below the bet: offers the ways to get credits.
        /// </summary>
        public void NoCash()
        {
            ScreenHolder.Instance.ShowScreen("NoCashPopup");
        }

        public bool IsLuckyWheelBonusAwailable()
        {
            return LuckyTimeRemaining <= 0;
        }

        /// <summary>
        /// Gives the free lucky spin and starts the wait for the next one. Callers check
        /// IsLuckyWheelBonusAwailable first; this method does not.
        /// </summary>
        public void CollectLuckyWheelBonus()
        {
            GameModel.Instance._GameState.LastLuckyBonusGrabTime = DateTime.UtcNow;
            GameModel.Instance.Save();
            PaymentsScript.Instance.AddLuckSpins(1);
        }

        /// <summary>
        /// A grab time in the future (the clock was set back) waits at most one interval.
        /// </summary>
        private static double TimeRemaining(DateTime lastGrabTime, double intervalSeconds)
        {
            DateTime lastGrabTimeUtc = lastGrabTime.Kind == DateTimeKind.Local ? lastGrabTime.ToUniversalTime() : lastGrabTime;
            double elapsed = (DateTime.UtcNow - lastGrabTimeUtc).TotalSeconds;
            return Math.Max(0, Math.Min(intervalSeconds, intervalSeconds - elapsed));
        }
    }
}
