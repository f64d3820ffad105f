using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.dailyBonus
{
    /// <summary>
    /// Daily bonus popup (id "DailyBonusEndlesPopup"): an endless streak of days. The day
    /// GameState.DailyBonusIndex can be collected once BonusControllerScript's
    /// DailyBonusTimeRemaining reaches zero; until then the popup shows the countdown to it.
    /// Missing a day (more than two intervals since the last grab) starts the streak again at day 1.
    /// Reward rule: DAILY_BONUS_COINS_PER_DAY coins times the day number (day 1 pays 500, day 2
    /// 1,000, ...), with no upper limit.
    /// </summary>
    public class DailyBonusEndlessPopupView : ScreenView
    {
        public const int DAILY_BONUS_COINS_PER_DAY = 500;

        public GameObject Panel;

        public Button CloseButton;
        public Button CollectButton;

        public Text DayText;
        public Text CoinsText;
        public Text TimerText;

        public DailyBonusEndlessPopupView()
            : base()
        {

        }

        /// <summary>
        /// The day paid by the next collect: the saved index, or 1 when a day was missed. The
        /// first grab ever (no saved time) counts as missed, which is day 1 as well.
        /// </summary>
        public static int DayToCollect()
        {
            GameStateVO state = GameModel.Instance._GameState;
            DateTime lastGrabTimeUtc = state.LastDailyBonusGrabTime.Kind == DateTimeKind.Local ? state.LastDailyBonusGrabTime.ToUniversalTime() : state.LastDailyBonusGrabTime;
            double elapsed = (DateTime.UtcNow - lastGrabTimeUtc).TotalSeconds;
            bool missed = elapsed > 2 * BonusControllerScript.DAILY_BONUS_INTERVAL_SECONDS;
            return missed || state.DailyBonusIndex < 1 ? 1 : state.DailyBonusIndex;
        }

        public static int RewardForDay(int day)
        {
            return DAILY_BONUS_COINS_PER_DAY * day;
        }

        protected override void Awake()
        {
            base.Awake();

            CloseButton.onClick.AddListener(CloseButtonClick);
            CollectButton.onClick.AddListener(CollectButtonClick);
        }

        /// <summary>
        /// Pays the day, stamps the grab time and moves the streak on. The popup stays open and
        /// turns to the countdown of the next day; a second click finds the time not yet elapsed
        /// and does nothing.
        /// </summary>
        private void CollectButtonClick()
        {
            if (BonusControllerScript.Instance.DailyBonusTimeRemaining > 0) return;

            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            int day = DayToCollect();
            int reward = RewardForDay(day);

            GameStateVO state = GameModel.Instance._GameState;
            state.LastDailyBonusGrabTime = DateTime.UtcNow;
            state.DailyBonusIndex = day + 1;

            PaymentsScript.Instance.AddSoftCurrency(reward);
            GameModel.Instance.Save();

            MainContext.Instance.LogEvent("Daily Bonus", "Collect", "Day " + day, reward);

            Refresh();
        }

        public void CloseButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.CloseLastPopup();
        }

        /// <summary>
        /// Called by ScreenHolder on the back key: closes like the close button.
        /// </summary>
        public void NavigationBackClicked()
        {
            CloseButtonClick();
        }

        public override void Init(params object[] initParams)
        {
            base.Init(initParams);

            Refresh();
        }

        public override void FadeIn()
        {
            // A close during the previous grow leaves its tween running; it must not fight this one.
            Panel.transform.DOKill();
            Panel.transform.localPosition = Vector3.zero;
            Panel.transform.localScale = new Vector3(0, 0, 0);
            Panel.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack);
        }

        protected override void Update()
        {
            base.Update();

            // Redrawn every frame so the countdown runs and Collect turns on when it reaches zero.
            Refresh();
        }

        /// <summary>
        /// Shows the day and its coins, and either Collect (ready) or the HH:mm:ss countdown.
        /// </summary>
        private void Refresh()
        {
            double remaining = BonusControllerScript.Instance.DailyBonusTimeRemaining;
            bool ready = remaining <= 0;
            int day = DayToCollect();

            DayText.text = "DAY " + day;
            // "#,##0" adds group separators with no decimals, so 1500 shows as 1,500.
            CoinsText.text = String.Format("{0:#,##0}", RewardForDay(day));

            CollectButton.interactable = ready;
            TimerText.gameObject.SetActive(!ready);
            if (!ready)
            {
                // Same formatting as the bonus button; the interval is 24 hours, so the time of day
                // of the span's ticks is the whole countdown.
                TimerText.text = new DateTime(TimeSpan.FromSeconds(remaining).Ticks).ToString(@"HH:mm:ss");
            }
        }
    }
}
