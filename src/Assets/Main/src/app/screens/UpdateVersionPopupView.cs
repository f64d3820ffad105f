/*
 * Popup that asks the player to update the app. Both buttons play the click sound and log an
 * analytics event, then close the top popup through ScreenHolder; the update button first opens
 * the store page URL. FadeIn replaces the base version with a scale tween, so this view never
 * dispatches SignalFadeInComplete.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens {
    public class UpdateVersionPopupView : ScreenView {

        public GameObject Panel;
        public Button CloseButton;
        public Button UpdateButton;

        protected override void Awake() {
            // Runs first so the completion signals exist before this view is used.
            base.Awake();

            CloseButton.onClick.AddListener(CloseButtonClick);
            UpdateButton.onClick.AddListener(UpdateButtonClick);
        }

        private void UpdateButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            MainContext.Instance.LogEvent("Button - Click", "Update Version - UpdateButton", string.Empty, 0);


            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.slots");
            // Closes whichever popup is last in ScreenHolder's stack, which is this one when it
            // was the last opened.
            ScreenHolder.Instance.CloseLastPopup();
        }

        public void CloseButtonClick() {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            MainContext.Instance.LogEvent("Button - Click", "Update Version - CloseButton", string.Empty, 0);

            ScreenHolder.Instance.CloseLastPopup();
        }

        public override void Init(params object[] initParams) {
            // initParams are not forwarded; the base call only dispatches SignalInitComplete.
            base.Init();
        }

        public override void FadeIn() {
            // Position and scale are reset on each open, so a reopened popup replays the grow
            // animation from the centre instead of staying at full size.
            Panel.transform.localPosition = new Vector3(0, 0, 0);
            Panel.transform.localScale = new Vector3(0, 0, 0);            

            // Scales from 0 to 1 over 0.5 s; OutBack overshoots past 1 before it settles, and
            // FadeInComplete runs when the tween ends but does nothing.
            Panel.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);
                }

        private void FadeInComplete() {
            
        }
    }
}
