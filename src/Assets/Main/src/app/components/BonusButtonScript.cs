/*
 * Opens the daily bonus popup on click. Each frame it shows the remaining bonus time from
 * BonusControllerScript, or COLLECT once none is left.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.dailyBonus;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.components
{
    public class BonusButtonScript : MonoBehaviour
    {
        public Button BonusButton;
        public Text TimerText;

        private void Awake()
        {
            BonusButton.onClick.AddListener(BonusButtonClick);
        }

        private void BonusButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            ScreenHolder.Instance.ShowScreen("DailyBonusEndlesPopup");
        }

        private void Update()
        {
            if (BonusControllerScript.Instance.DailyBonusTimeRemaining > 0)
            {
                TimeSpan t = TimeSpan.FromSeconds(BonusControllerScript.Instance.DailyBonusTimeRemaining);

                // Building a DateTime from the ticks allows HH:mm:ss formatting, so 3725 seconds
                // shows 01:02:05. Times of 24 hours or more wrap around, because HH shows only the
                // hour of the day.
                TimerText.text = new DateTime(t.Ticks).ToString(@"HH:mm:ss");
            }
            else
            {
                TimerText.text = "COLLECT";
            }
        }
    }
}
