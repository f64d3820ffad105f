/*
 * Options popup. Init syncs the three toggle buttons with the saved flags and shows the paytable
 * entry only while a level is loaded. Notification, music and sound clicks flip their setting and
 * redraw the toggle. The other buttons open the paytable, coupon or exit popups. Each click logs
 * an analytics event through MainContext.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.screens.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.popup.options;
using Assets.Main.src.app.screen.levelScreen;

namespace Assets.Main.src.app.screens.options
{
    public class OptionsPopupView : ScreenView
    {
        public GameObject Panel;
        public Button CloseButton, NotifButton, MusicButton, SoundButton;
        public Button InsertCodeButton, ExitButton;
        public Button PaytableButton;
        public GameObject PaytableItem;

        public OptionsPopupView()
            : base()
        {

        }


        protected override void Awake()
        {
            base.Awake();

            CloseButton.onClick.AddListener(CloseButtonClick);
            NotifButton.onClick.AddListener(NotifButtonClick);
            MusicButton.onClick.AddListener(MusicButtonClick);
            SoundButton.onClick.AddListener(SoundButtonClick);

            InsertCodeButton.onClick.AddListener(InsertCodeButtonClick);

            ExitButton.onClick.AddListener(ExitButtonClick);

            PaytableButton.onClick.AddListener(PaytableButtonClick);


        }

        private void PaytableButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.CloseLastPopup();
            // The options popup closes before the paytable opens, so the two are never stacked.
            ScreenHolder.Instance.ShowScreen("PayTablePopup");

            MainContext.Instance.LogEvent("Button - Click", "Options - Paytable", String.Empty, 0);
        }

        private void ExitButtonClick()
        {


            // The exit popup opens on top of the options popup without closing it.
            ScreenHolder.Instance.ShowScreen("ExitGamePopup");

            MainContext.Instance.LogEvent("Button - Click", "Options - Exit", String.Empty, 0);
        }


        private void NotifButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            // This setting is flipped and saved directly in GameState, unlike sound and music,
            // which go through SoundModel.
            GameModel.Instance._GameState.IsNotificationsEnabled = !GameModel.Instance._GameState.IsNotificationsEnabled;
            GameModel.Instance.Save();
            // The second argument is true here but false in Init, so clicks redraw the toggle
            // differently from the initial sync.
            this.NotifButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameState.IsNotificationsEnabled, true);

            MainContext.Instance.LogEvent("Button - Click", "Options - Notifications", String.Empty, 0);
        }



        private void InsertCodeButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

	        // The coupon popup opens on top of options without closing it.
	        ScreenHolder.Instance.ShowScreen("CouponPopup");

            MainContext.Instance.LogEvent("Button - Click", "Options - Kupony", String.Empty, 0);
        }

        private void SoundButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            // The new value is the inverse of the stored flag. Reading the flag back afterwards
            // makes the toggle show whatever SoundModel actually stored.
            SoundModel.Instance.SetIsSoundEnabled(!GameModel.Instance._GameState.IsSoundEnabled);

            this.SoundButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameState.IsSoundEnabled, true);

            MainContext.Instance.LogEvent("Button - Click", "Options - Sound", String.Empty, 0);
        }

        private void MusicButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            // Like the sound button, the toggle reflects the flag as SoundModel left it after the
            // setter runs.
            SoundModel.Instance.SetIsMusicEnabled(!GameModel.Instance._GameState.IsMusicEnabled);

            this.MusicButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameState.IsMusicEnabled, true);

            MainContext.Instance.LogEvent("Button - Click", "Options - Music", String.Empty, 0);
        }

        private void CloseButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.CloseLastPopup();

            MainContext.Instance.LogEvent("Button - Click", "Options - CloseOptions", String.Empty, 0);
        }

        /// <summary>
        /// Reads LevelScreenView.Instance without a null check, so the level screen must have
        /// awoken before this popup is initialised.
        /// </summary>
        public override void Init(params object[] initParams)
        {
            this.NotifButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameState.IsNotificationsEnabled, false);
            this.SoundButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameState.IsSoundEnabled, false);
            this.MusicButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameState.IsMusicEnabled, false);
            // Unity's overloaded == treats a destroyed object as null, so the entry hides once a
            // level destroy has taken effect.
            PaytableItem.SetActive(LevelScreenView.Instance._currentLevel != null);
        }

        public override void FadeIn()
        {
            // The panel rises from world y -800 to its laid-out position over 0.5 s.
            Panel.transform.DOMoveY(-800, 0.5f, false).From().SetEase(Ease.OutBack);
        }


    }
}
