/*
 * Drives the currency panel. It shows the soft-currency balance and opens the shop, best-deal or
 * special-offer screen from its buttons. While an offer runs, it swaps the best-deal button for an
 * offer view with a timer. RefreshSpecialOffer is registered with UpdateSingleton in Start and
 * OnEnable and removed in OnDisable and OnDestroy. Balance changes arrive through the payments
 * signal and animate the number.
 */
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.time;
using Assets.Main.src.app.model;
using Assets.Main.src.app.specialOffer;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.components
{
    public class SoftCurrencyPanelScript : MonoBehaviour {

		public Text SoftCurrencyText;
		public Button BuyCreditsButton;
		public Button BuyCreditsButtonPanel;
		public Button BestDealButton;
		public Button SpecialOffer;
		public GameObject SpecialOfferView;
		public Text TimerTextButton;

	    private void Awake()
	    {
		    BuyCreditsButton.onClick.AddListener(BuyCreditsButtonClick);
			// The panel button is optional; the other buttons are used without a null check.
			if(BuyCreditsButtonPanel != null)
			{
				BuyCreditsButtonPanel.onClick.AddListener (BuyCreditsButtonClick);
			}
		    BestDealButton.onClick.AddListener(BestDealButtonClick);
		    SpecialOffer.onClick.AddListener(SpecialOfferButtonClick);
		}
        // Use this for initialization
        void Start () {

			// Writes the starting balance, with group separators, into the first Text found under
			// this object, before any change signal arrives.
			GetComponentInChildren<Text>().text = string.Format("{0:#,##0}", GameModel.Instance._GameState.SoftCurrency);
	        PaymentsScript.Instance.SignalCurrencyBallanceChanged.AddListener(HandlerSignalCurrencyBallanceChanged);
			UpdateSingleton.Instance.Add(RefreshSpecialOffer, 0.5f);
		    RefreshSpecialOffer();
        }

	    private void OnEnable()
	    {
		    UpdateSingleton.Instance.Add(RefreshSpecialOffer, 0.5f);
	    }

	    private void OnDisable()
	    {
		    UpdateSingleton.Instance.Remove(RefreshSpecialOffer);
	    }

	    void RefreshSpecialOffer()
	    {
		    // While an offer runs, each call updates the timer text; otherwise the best-deal
		    // button comes back.
		    if (SpecialOfferManager.Instance.IsRunning())
		    {
				BestDealButton.gameObject.SetActive(false);
			    SpecialOfferView.SetActive(true);
				TimerTextButton.text = SpecialOfferManager.Instance.GetTimeString();
		    }
		    else
		    {
			    BestDealButton.gameObject.SetActive(true);
				SpecialOfferView.SetActive(false);
		    }
	    }

	    void SpecialOfferButtonClick()
	    {
		    // Each button first stops auto-spin on the current level, so the level does not keep
		    // spinning behind the opened screen.
		    StopAutoSpin();
		    SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			SpecialOfferManager.Instance.ShowScreenIfOfferRunning();
		    MainContext.Instance.LogEvent("Button - Click", "CurrencyPanel - SpecialOffer", string.Empty, 0);
	    }

	    void BestDealButtonClick()
		{
			StopAutoSpin();
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			ScreenHolder.Instance.ShowScreen("ShopPopupBestDeal");
			MainContext.Instance.LogEvent("Button - Click", "CurrencyPanel - BestDeal", string.Empty, 0);
		}

	    void BuyCreditsButtonClick()
	    {
		    StopAutoSpin();
		    SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			ScreenHolder.Instance.ShowScreen("ShopPopup");
		    MainContext.Instance.LogEvent("Button - Click", "CurrencyPanel - BuyCredits", string.Empty, 0);
	    }

	    void StopAutoSpin()
	    {
		    // With no level loaded, there is nothing to stop.
		    if (LevelScreenView.Instance._currentLevel != null)
		    {
				LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>().StopAutoSpin();
			}
	    }

		void HandlerSignalCurrencyBallanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded, string lastDispatcher)
		{
			// Only soft_currency changes update the text; other virtual currencies are ignored.
			if (virtualCurrency.ItemId != "soft_currency")
				return;

			// The number shown comes from the game state, not from the balance argument. COINS_FLY
			// changes pass the 1.2 and 1.3 arguments, and any other source passes 0.4.
			if (lastDispatcher == PaymentsScript.COINS_FLY)
			{
				SoftCurrencyText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(GameModel.Instance._GameState.SoftCurrency, 1.2f, 1.3f);
			}
			else
			{
				SoftCurrencyText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(GameModel.Instance._GameState.SoftCurrency, 0.4f);
			}
		}

		private void OnDestroy()
		{
			// Removes the buy and best-deal listeners, the balance listener and the update
			// registration.
			BuyCreditsButton.onClick.RemoveListener(BuyCreditsButtonClick);
		    BestDealButton.onClick.RemoveListener(BestDealButtonClick);
			PaymentsScript.Instance.SignalCurrencyBallanceChanged.RemoveListener(HandlerSignalCurrencyBallanceChanged);
			UpdateSingleton.Instance.Remove(RefreshSpecialOffer);
	    }

	  
    }
}
