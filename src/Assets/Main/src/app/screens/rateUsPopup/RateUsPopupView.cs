/*
 * Rate-us popup with three buttons. Each button plays the click sound, reports the choice to
 * RateUsController, logs an analytics event and closes the popup through ScreenHolder. The rate
 * button also opens the store page before closing. FadeIn pops the panel in by scaling it up from
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.rateUsPopup
{
	public class RateUsPopupView : ScreenView
	{
        public GameObject Panel;
        public Button CloseButton, RateButton, LaterButton;

        protected override void Awake()
        {
            base.Awake();
            // All three listeners are added once, in Awake.
            CloseButton.onClick.AddListener(CloseButtonClick);
            RateButton.onClick.AddListener(RateButtonClick);
            LaterButton.onClick.AddListener(LaterButtonClick);
        }

        void LaterButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            RateUsController.Instance.LaterClicked();
            MainContext.Instance.LogEvent("Button - Click", "RateUs - LaterButton", string.Empty);
            ScreenHolder.Instance.CloseLastPopup();
        }

        void RateButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            RateUsController.Instance.RateClicked();
            MainContext.Instance.LogEvent("Button - Click", "RateUs - RateButton", string.Empty);
            // Called before CloseLastPopup, so the store page is requested while the popup is
            // still open.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.slots");
            ScreenHolder.Instance.CloseLastPopup();
        }

        public void CloseButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // Closing with this button is reported as NeverClicked, while the later button reports
            // LaterClicked.
            RateUsController.Instance.NeverClicked();
            MainContext.Instance.LogEvent("Button - Click", "RateUs - CloseButton", string.Empty);
            ScreenHolder.Instance.CloseLastPopup();
        }

        public override void Init(params object[] initParams)
        {
            // initParams are not passed on, so the base Init receives an empty parameter list.
            base.Init();
        }

        public override void FadeIn()
        {
            Panel.transform.localPosition = Vector3.zero;
            Panel.transform.localScale = new Vector3(0f, 0f, 0f);
            // Ease.OutBack overshoots slightly past full size before it settles at scale 1 after
            // 0.5 seconds.
            Panel.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);
        }

        void FadeInComplete()
        {
        }
    }
}
