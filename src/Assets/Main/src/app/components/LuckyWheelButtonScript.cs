/*
 * Drives the lucky wheel button. A click plays the button sound, collects the wheel bonus when
 * BonusControllerScript reports it available, and opens the KolesoStastiaPopup screen either way.
 * Each frame it refreshes the countdown label and the multiplier label.
 */
using System;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.dailyBonus;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.components
{
    public class LuckyWheelButtonScript : MonoBehaviour
    {
        public Button LuckyButton;

        public Text TimerText;

        public GameObject Nasobic;

        public Text NasobicText;

        private void Awake()
        {
            LuckyButton.onClick.AddListener(LuckyButtonClick);
        }

        private void LuckyButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false, 0f, float.MaxValue, float.MaxValue, new Vector3(), null);
            
            if (BonusControllerScript.Instance.IsLuckyWheelBonusAwailable())
            {
                BonusControllerScript.Instance.CollectLuckyWheelBonus();
            }

            
            ScreenHolder.Instance.ShowScreen("KolesoStastiaPopup");
        }

        void Start()
        {
            
        }

        void Update()
        {
            if (BonusControllerScript.Instance.IsLuckyWheelBonusAwailable())
            {
                TimerText.text = "SPIN";
            }
            else
            {
                // Remaining seconds are turned into a time of day only to format them, so 3725
                // seconds shows 01:02:05; the hour field covers only 0..23.
                var timeRemaining = TimeSpan.FromSeconds(BonusControllerScript.Instance.LuckyTimeRemaining);
                TimerText.text = new DateTime(timeRemaining.Ticks).ToString("HH:mm:ss");
            }

            // Shows the multiplier after an x, so a value of 2 reads x2.
            NasobicText.text = "x" + GameModel.Instance._GameState.LuckyWheelMultiplier.ToString();
        }

        public void Init()
        {
            
        }
    }
}
