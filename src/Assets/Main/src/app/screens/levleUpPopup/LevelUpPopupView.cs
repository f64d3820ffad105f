/*
 * Level-up popup. Init fills in the level number, coin reward and max bet from the current level
 * in GameModel. FadeIn plays a fanfare while the panel grows from zero scale. Continue runs once
 * per showing: it disables the button, and only Init turns it back on. It animates the coin
 * reward, adds it to the level-up balance stat, asks the loaded level engine to refresh its max
 * bet, slides the panel away and then exits. Update keeps the Luce object spinning and pulsing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.model;
using Assets.Main.src.app.components;

namespace Assets.Main.src.app.screens.levleUpPopup
{
    public class LevelUpPopupView : ScreenView
    {
        public GameObject Panel;

        public Button ContinueButton;
        public Text LevelText;
        public Text CoinsText;
        public Text MaxBetText;

        public GameObject Luce;

        public GameObject CoinImage;
        public GameObject CoinImageEndPos;

        public LevelUpPopupView()
            : base()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            ContinueButton.onClick.AddListener(ContinueButtonClick);
        }

        private void ContinueButtonClick()
        {

            // Back navigation and clicks both come here, and this check stops a second run until
            // Init re-enables the button.
            if (!ContinueButton.interactable) return;

            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ContinueButton.interactable = false;

            Assets.Main.src.app.components.EffectHelper.Instance.AddSoftCurrencyAnimated(GameModel.Instance._GameState.CurrentLevel.RewardCoins, CoinImage.transform.position, CoinImageEndPos.transform.position);
            // The reward is counted into the stat at the moment of the click, while the coin
            // animation is still playing.
            StatsScript.Instance.LevelUpBallanceChange += GameModel.Instance._GameState.CurrentLevel.RewardCoins;
           
            // The max bet refresh is skipped when no level screen has awoken or no level is
            // loaded.
            if (screen.levelScreen.LevelScreenView.Instance != null && screen.levelScreen.LevelScreenView.Instance._currentLevel != null)
            {
                screen.levelScreen.LevelScreenView.Instance._currentLevel.GetComponent<src.game.ILevelEngine>().SetMaxBet();
            }

            // The panel move starts at 1.0 s and lasts 0.5 s. The appended Exit callback therefore
            // runs at 1.5 s, after the panel has reached world y 800.
            Sequence mySequence = DOTween.Sequence();
            mySequence.Insert(1.0f, Panel.transform.DOMoveY(800, 0.5f, false).SetEase(Ease.Linear));
            mySequence.AppendCallback(Exit);
        }

        /// <summary>
        /// Closes this popup first, then requests an interstitial ad. On milestone levels it also
        /// opens the slot-unlock popup.
        /// </summary>
        private void Exit()
        {
            ScreenHolder.Instance.CloseLastPopup();
            Assets.Main.src.app.components.AdsHelper.Instance.ShowInterestialOnPosition("POSITION_INTERESTIAL_BASIC");

            List<int> levelsWithNewReels = new List<int>() { 10, 20, 30, 40, 50, 60 };

            // IndexOf returns -1 when the level is absent. For example, LevelID 20 opens the
            // unlock popup, and 25 opens nothing more.
            if (levelsWithNewReels.IndexOf(Assets.Main.src.app.model.GameModel.Instance._GameState.CurrentLevel.LevelID) != -1)
            {
                ScreenHolder.Instance.ShowScreen("LevelUpUnlockSlotPopup");
            }
        }

        public void NavigationBackClicked()
        {

            if (!ContinueButton.interactable) return;
            this.ContinueButtonClick();
        }


        public override void FadeIn()
        {

            SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

            Panel.transform.localPosition = Vector3.zero;
            Panel.transform.localScale = new Vector3(0, 0, 0);
            // Ease.OutBack overshoots past full size before settling at 1 after 0.5 s.
            Panel.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);

        }

        private void FadeInComplete()
        {

        }

        public override void Init(params object[] initParams)
        {
            base.Init();

            LevelText.text = GameModel.Instance._GameState.CurrentLevel.LevelID.ToString();
            // "#,##0" groups thousands and drops decimals, so 12500 shows as "12,500" with the
            // current culture's group separator.
            CoinsText.text = String.Format("{0:#,##0}", GameModel.Instance._GameState.CurrentLevel.RewardCoins);
            MaxBetText.text = "MAX BET " + String.Format("{0:#,##0}", GameModel.Instance._GameState.CurrentLevel.MaxBet);
            ContinueButton.interactable = true;
            
        }

        protected override void Update()
        {
            base.Update();

            // Subtracting deltaTime times 50 turns the light 50 degrees per second about z,
            // whatever the frame rate.
            Luce.transform.localEulerAngles = new Vector3(Luce.transform.localEulerAngles.x, Luce.transform.localEulerAngles.y, Luce.transform.localEulerAngles.z - Time.deltaTime * 50f);

            // fixedTime % π lies in [0, π), so the sine rises from 0 to 1 and back. The scale
            // therefore runs from 1.0 to 1.2 and back every π seconds; at fixedTime 1.571 it peaks
            // at 1.2.
            float scale = (float)Math.Sin(Time.fixedTime % Math.PI);
            scale = 1.0f + scale * 0.2f;

            Luce.transform.localScale = new Vector3(scale, scale, scale);
        }








    }
}
