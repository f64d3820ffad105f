/*
 * Popup telling the player which level is needed, with one button that closes it and a panel that
 * scales up from zero on FadeIn.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.needLevelPopUp
{
    public class NeedLevelPopupView : ScreenView
    {
        public GameObject Panel;

        public Button ContinueButton;


        public Text LevelText;

        public NeedLevelPopupView()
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

            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.CloseLastPopup();
        }
        public override void FadeIn()
        {

            Panel.transform.localPosition = Vector3.zero;
            Panel.transform.localScale = new Vector3(0, 0, 0);
            Panel.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);

        }

        private void FadeInComplete()
        {

        }

        public override void Init(params object[] initParams)
        {

            // Unlike the other popups here, this Init forwards its parameters to the base Init.
            base.Init(initParams);
            if (initParams != null && initParams.Length>0)
            {
                // The first parameter is appended as is. Passing 15 shows "Level 15", and with no
                // parameters the text keeps its previous value.
                LevelText.text = "Level " + initParams[0];
            }



        }


    }
}
