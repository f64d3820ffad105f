/*
 * Shows a level number in a popup. Init fills the label from its first parameter, and FadeIn pops
 * the panel in with an overshooting half-second scale tween. Continue plays a click sound and
 * closes the topmost popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.needLevelPopUp
{
    public class ComingSoonView : ScreenView
    {
        public GameObject Panel;
        public Button ContinueButton;

        public Text LevelText;

        protected override void Awake()
        {
            base.Awake();

            ContinueButton.onClick.AddListener(ContinueButtonClick);
        }

        private void ContinueButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            ScreenHolder.Instance.CloseLastPopup();
        }

        override public void FadeIn()
        {
            Panel.transform.localPosition = new Vector3(0, 0, 0);
            Panel.transform.localScale = new Vector3(0, 0, 0);
            Panel.transform.DOScale(new Vector3(1,1,1),0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);

        }

        override public void Init(params object[] initParams)
        {
            base.Init(initParams);

            // With no parameters the label stays unchanged. An argument of 12 gives "LEVEL 12",
            // because string concatenation turns the object into text.
            if (initParams != null && initParams.Length > 0)
            {
                 LevelText.text = "LEVEL " + initParams[0];
            }
        }

        private void FadeInComplete()
        {
        }
    }
}
