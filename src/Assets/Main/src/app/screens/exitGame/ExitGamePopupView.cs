/*
 * Shows a quit-confirmation popup. Yes plays the click sound and quits the application, and No
 * plays it and closes the topmost popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.components;
using Assets.Main.src.app.utils;
using DG.Tweening;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.exitGame
{
    public class ExitGamePopupView : ScreenView
    {
        public GameObject Panel;
        public Button YesButton;
        public Button NoButton;

        protected override void Awake()
        {
            base.Awake();

            YesButton.onClick.AddListener(YesButtonClick);
            NoButton.onClick.AddListener(NoButtonClick);
        }

        void NoButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false, 0, float.MaxValue, float.MaxValue);
            ScreenHolder.Instance.CloseLastPopup();
        }

        void YesButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false, 0, float.MaxValue, float.MaxValue);
            Application.Quit();
        }



        public override void Init(params object[] initParams)
        {
        }

        // Sekvencie pre open a close popup
        public override void FadeIn()
        {
            // From() slides the panel up from world Y -800 to where it sits, with an OutBack
            // overshoot, while an interstitial ad is requested for the exit-game position.
            Panel.transform.DOMoveY(-800, 0.5f).From().SetEase(Ease.OutBack);
            AdsHelper.Instance.ShowInterestialOnPosition("POSITION_INTERESTIAL_EXIT_GAME");
        }
    }
}
