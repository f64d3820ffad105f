/*
 * Popup with a single OK button that closes it; its panel slides up from world y -800 when it
 * fades in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.options
{
    public class NoInternetPopupView : ScreenView
    {
        public GameObject Panel;
        public Button OkButton;



        public NoInternetPopupView()
            : base()
        {

        }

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
        /// Leaves the popup as it was and does not call the base Init.
        /// </summary>
        public override void Init(params object[] initParams)
        {
        }


        public override void FadeIn()
        {
            Panel.transform.DOMoveY(-800, 0.5f, false).From().SetEase(Ease.OutBack);
        }
    }
}
