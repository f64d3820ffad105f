/*
 * Shows a popup for one store product. A concrete subclass supplies the product id by overriding
 * SetSettings. Awake calls it with nulls, so the base version throws unless an override replaces
 * them. Init looks the id up through PaymentsScript and fills the price texts, preferring the
 * store's localized price string. Both buy buttons route to BuyButtonClick, which logs an OFFER
 * event, subscribes BoughtItem to the purchase signal and starts the purchase. BoughtItem or
 * FadeOut later detaches that subscription, and closing logs, closes the top popup and refreshes
 * cross-promotion.
 */
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model;
using DG.Tweening;
using Soomla.Store;
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.shop
{
    public class ASingleProductPopupView : ScreenView
    {
        public GameObject Panel;
        public Button CloseButton;
        public Button BuyButtonVariantClaim;
        public Button BuyButtonVariantBuy;
        public Text OldPriceText;
        public Text CurrentPriceText;
        /// <summary>
        /// Holds a store product id, not a price; it drives the pack lookup, every OFFER analytics
        /// label and the purchase call.
        /// </summary>
        private string CURRENT_PRICE;
        /// <summary>
        /// Optional second product id whose price is shown as the old price; it stays null unless a
        /// subclass passes productOldId.
        /// </summary>
        private string OLD_PRICE;

        #region METODY

        protected override void Awake()
        {
            // Runs before base.Awake so the ids are set before listeners are attached; the base
            // SetSettings throws on these nulls, so an override must ignore them and pass fixed
            // ids.
            SetSettings(null, null);
            base.Awake();
            CloseButton.onClick.AddListener(OnCloseButtonClick);
            if (BuyButtonVariantClaim != null)
            {
                BuyButtonVariantClaim.onClick.AddListener(BuyButtonClick);
            }

            if (BuyButtonVariantBuy != null)
            {
                BuyButtonVariantBuy.onClick.AddListener(BuyButtonClick);
            }
        }

        protected virtual void SetSettings(string productCurrentId, string popUpPrefabId, string productOldId = null)
        {
            if (productCurrentId == null)
            {
                throw new System.IO.IOException("nieje setnuta hodnota metoda set Settings");
            }
            // The button variant is picked before the ids are stored, and Init picks again, so the
            // visible button can change between SetSettings and Init.
            RefreshButtonView();
            CURRENT_PRICE = productCurrentId;
            OLD_PRICE = productOldId;
        }

        private void RefreshButtonView()
        {
            // Randomizes only when both buttons are assigned; with one or none, the visibility set
            // up in the scene is left as it is.
            if (BuyButtonVariantBuy != null && BuyButtonVariantClaim != null)
            {
                // A result of 1 shows the claim button, and any other value shows the buy button.
                int randomVariant =  Randomizer.RandomObject<int>(new int[] { 0, 1 });
                if (randomVariant == 1)
                {
                    BuyButtonVariantClaim.gameObject.SetActive(true);
                    BuyButtonVariantBuy.gameObject.SetActive(false);
                }
                else
                {
                    BuyButtonVariantBuy.gameObject.SetActive(true);
                    BuyButtonVariantClaim.gameObject.SetActive(false);
                }

            }
        }

        protected override void Start()
        {
            base.Start();
        }

        protected virtual void BuyButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // The listener is added on every click; BoughtItem removes it on the next purchase
            // signal, and FadeOut removes it as well.
            PaymentsScript.Instance.SignalOnMarkerPurchase.AddListener(BoughtItem);
            // Logged before BuyItem, so the ok event is recorded whether or not the purchase later
            // completes.
            MainContext.Instance.LogEvent("OFFER", CURRENT_PRICE, "ok", 1);
            PaymentsScript.Instance.BuyItem(CURRENT_PRICE, false);
        }

        protected virtual void OnCloseButtonClick()
        {
            MainContext.Instance.LogEvent("OFFER", CURRENT_PRICE, "close", 1);
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.CloseLastPopup();
            CrossPromo.Instance.Refresh();
        }

        public override void FadeIn()
        {
            // From() makes the panel travel from y = -800 to its current position over 0.5 s, with
            // OutBack overshooting slightly before it settles.
            Panel.transform.DOMoveY(-800, 0.5f).From()
                .SetEase(Ease.OutBack)
                .OnComplete(FadeInComplete);
        }

        void FadeInComplete()
        {

        }

        public override void Init(params object[] initParams)
        {
            base.Init();
            // initParams is ignored; the current pack is looked up unconditionally, and the old
            // one only when OLD_PRICE is set.
            InitVirtualCurrencyPack((PaymentsScript.Instance.GetVirtualCurrencyPackByProductId(CURRENT_PRICE)), (OLD_PRICE!=null ? PaymentsScript.Instance.GetVirtualCurrencyPackByProductId(OLD_PRICE) : null));
            RefreshButtonView();
        }

        private void BoughtItem(String arg1, bool arg2)
        {
            // Unsubscribes on the first signal, whatever product it reports, so a purchase of
            // another product also ends the wait for this one.
            PaymentsScript.Instance.SignalOnMarkerPurchase.RemoveListener(BoughtItem);

            // Only a matching product id logs the bought event.
            if (arg1 == CURRENT_PRICE)
            {
                MainContext.Instance.LogEvent("OFFER", CURRENT_PRICE, "bought", 1);
            }
        }
        private void InitVirtualCurrencyPack(VirtualCurrencyPack currentPrice, VirtualCurrencyPack oldPrice)
        {

            if (oldPrice != null && OldPriceText != null)
            {
                // An empty localized store string falls back to the numeric price in invariant F
                // format, e.g. 4.99 becomes "4.99" and 5 becomes "5.00".
                if (string.IsNullOrEmpty(oldPrice.PurchaseType.MarketItem.MarketPriceAndCurrency))
                {
                    OldPriceText.text = oldPrice.PurchaseType.MarketItem.Price.ToString("F", System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    OldPriceText.text = oldPrice.PurchaseType.MarketItem.MarketPriceAndCurrency;
                }
            }

            if (currentPrice != null && CurrentPriceText != null)
            {
                if (string.IsNullOrEmpty(currentPrice.PurchaseType.MarketItem.MarketPriceAndCurrency))
                {
                     CurrentPriceText.text = currentPrice.PurchaseType.MarketItem.Price.ToString("F", System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    CurrentPriceText.text = currentPrice.PurchaseType.MarketItem.MarketPriceAndCurrency;
                }
                
            }

            // With no current pack but an old price just written above, the current price reads as
            // zero in the old price's currency, e.g. "$ 0" when StringHelper reports a leading
            // "$", otherwise "0 €" with the symbol trailing.
            if (currentPrice == null && oldPrice != null && CurrentPriceText != null && OldPriceText != null)
            {
                string currencySymbol = StringHelper.GetCurrencySymbol(OldPriceText.text);
                bool isLeading = StringHelper.IsCurrencyLeading(OldPriceText.text);
                if (isLeading)
                {
                    CurrentPriceText.text = currencySymbol + " 0";
                }
                else
                {

                    CurrentPriceText.text = "0 " + currencySymbol;
                }
            }
        }

        public override void FadeOut()
        {
            // Detaches BoughtItem if the popup fades out before any purchase signal arrives.
            PaymentsScript.Instance.SignalOnMarkerPurchase.RemoveListener(BoughtItem);
        }

        protected override void Update()
        {
            base.Update();
        }


        #endregion


    }
}
