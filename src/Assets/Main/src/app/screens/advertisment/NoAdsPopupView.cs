/*
 * A plain notice popup: FadeIn slides the panel in from y = -800, and OK plays the click sound and
 * closes the topmost popup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.advertisment
{ 
    public class NoAdsPopupView : ScreenView
    {
        public GameObject Panel;
        public Button OkButton;

        protected override void Awake()
        {
            base.Awake();

            OkButton.onClick.AddListener(YesButtonClick);
        }

        private void YesButtonClick()
        {
                SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
                ScreenHolder.Instance.CloseLastPopup();
        }

        /// <summary>
        /// Nothing to set up here; any parameters are ignored.
        /// </summary>
        public override void Init(params object[] initParams)
        {
        }

        public override void FadeIn()
        {
            Panel.transform.DOMoveY(-800, 0.5f).From().SetEase(Ease.OutBack);
        }
    }
}
