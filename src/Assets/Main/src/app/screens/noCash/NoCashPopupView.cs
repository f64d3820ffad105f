/*
 * Popup shown when the player lacks cash. It offers the shop, a lucky-wheel spin and free credits
 * through the ads popup. Init checks the connection and switches between bonus state objects.
 * Closing it tries a special offer first and falls back to an interstitial ad only when no offer
 * was shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.screens.dailyBonus;
using Assets.Main.src.app.components;
using Assets.Main.src.app.specialOffer;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.noCash
{
    public class NoCashPopupView : ScreenView
    {
     


        public GameObject Panel;
        public Button CloseButton;
        public Button BuyButton;
        public GameObject BonusStateReady;
        public GameObject BonusStateWait;
        public GameObject BonusStateFreeCredits;

        public Button SpinButton;
        public Text TimerText;

        public Button FreeCreditsButton;


        public NoCashPopupView()
            : base()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            CloseButton.onClick.AddListener(OnCloseButtonClick);
            BuyButton.onClick.AddListener(BuyButtonClick);
            SpinButton.onClick.AddListener(SpinButtonClick);
            FreeCreditsButton.onClick.AddListener(FreeCreditsButtonClick);
        }

        /// <summary>
        /// Opens the ads popup on top without closing this one.
        /// </summary>
        private void FreeCreditsButtonClick()
        {
            ScreenHolder.Instance.ShowScreen("AdsMetaGamePopup");
        }

        private void SpinButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // This popup is closed and the start screen shown before the wheel popup, so the wheel
            // opens over the start screen.
            ScreenHolder.Instance.CloseLastPopup();

            ScreenHolder.Instance.ShowScreen("StartScreen");
            ScreenHolder.Instance.ShowScreen("KolesoStastiaPopup");

            // The free bonus is collected only when available, so a spin funded by LuckySpins
            // alone collects nothing here.
            if (BonusControllerScript.Instance.IsLuckyWheelBonusAwailable())
            {
                BonusControllerScript.Instance.CollectLuckyWheelBonus();
            }


        }



        private void BuyButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.CloseLastPopup();
	        ScreenHolder.Instance.ShowScreen("ShopPopup");
        }

        private void OnCloseButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.CloseLastPopup();

            // An interstitial is requested only if the special offer manager reports that it
            // showed nothing.
            bool special = SpecialOfferManager.Instance.TryToShowOfferAndWindow();
            if (!special)
            {
                src.app.components.AdsHelper.Instance.ShowInterestialOnPosition("POSITION_INTERESTIAL_BASIC");
            }
        }

        public override void FadeIn()
        {
            // From() makes the tween start at world y -800 and rise to the panel's current
            // position, overshooting with OutBack.
            Panel.transform.DOMoveY(-800, 0.5f, false).From().SetEase(Ease.OutBack);
        }

        public override void Init(params object[] initParams)
        {
            base.Init();

          
            RefreshScreen();
        }



        private void RefreshScreen()
        {


           

            InternetChecker.Instance.CheckConnection();

            // The Ready state shows when a free wheel bonus is available or LuckySpins is above
            // zero; otherwise the free-credits state shows. The wait state is turned off in both
            // branches.
            if (BonusControllerScript.Instance.IsLuckyWheelBonusAwailable() || GameModel.Instance._GameState.LuckySpins>0)
            {
                BonusStateReady.SetActive(true);
                BonusStateWait.SetActive(false);
                BonusStateFreeCredits.SetActive(false);
            }
            else
            {
                BonusStateReady.SetActive(false);
                BonusStateWait.SetActive(false);
                BonusStateFreeCredits.SetActive(true);
            }

            

        }



    }
}
