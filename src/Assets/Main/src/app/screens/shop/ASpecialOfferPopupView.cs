/*
 * Shows a timed special-offer popup built from the OfferDefinition that SpecialOfferManager
 * returns for the id a subclass passes to SetSettings. Awake calls SetSettings with null, and the
 * base version throws unless an override supplies an id. SetSettings also chooses which buy button
 * is visible from the manager's current variant and takes the current and old product ids from the
 * definition. Init fills the price texts from PaymentsScript packs, and Update refreshes the
 * countdown every frame. The buy and close handlers log OFFER events labelled with the current
 * offer id and variant, using the manager's time as the value.
 */
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.specialOffer;
using DG.Tweening;
using Soomla.Store;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.shop
{
    public class ASpecialOfferPopupView : ScreenView
    {
        public GameObject Panel;
        public Button CloseButton;
        public Button BuyButtonVariantClaim;
        public Button BuyButtonVariantBuy;
        public Text TimerText;
        public Text OldPriceText;
        public Text CurrentPriceText;
        /// <summary>
        /// Product id taken from the definition's _PurchaseId; when it is null, the purchase goes
        /// through the offer id instead.
        /// </summary>
        private string CURRENT_PRICE;
        private string OLD_PRICE;
        /// <summary>
        /// Definition of the configured offer, kept for the offer-id purchase path in
        /// BuyButtonClick.
        /// </summary>
        protected OfferDefinition m_OfferDefinition;
        #region METODY

        protected override void Awake()
        {
        
            // Subclass overrides ignore this null and pass their own offer id; the call runs
            // before base.Awake and before any listener is attached.
            SetSettings(null);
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

        protected virtual void SetSettings(string offerId)
        {
            if (offerId == null)
            {
                throw new System.IO.IOException("nieje setnuta hodnota metoda set Settings");
            }

            m_OfferDefinition = SpecialOfferManager.Instance.GetOfferDefinitionByOfferId(offerId);
            // A variant string other than the two checked below leaves both buttons as the scene
            // set them, except when only one button is assigned.
            var variant = SpecialOfferManager.Instance.GetOfferCurrentVariant();


            if(variant == "variantButtonClaim")
            {
                if (BuyButtonVariantClaim != null)
                {
                    BuyButtonVariantClaim.gameObject.SetActive(true);
                }
                if(BuyButtonVariantBuy != null)
                {
                    BuyButtonVariantBuy.gameObject.SetActive(false);
                }
               
            }
            if (variant == "variantButtonBuy")
            {
                if (BuyButtonVariantBuy != null)
                {
                    BuyButtonVariantBuy.gameObject.SetActive(true);
                }
                if (BuyButtonVariantClaim != null)
                {
                    BuyButtonVariantClaim.gameObject.SetActive(false);
                }
                
            }
            // When only one of the buttons is assigned, it is shown regardless of the variant.
            if (BuyButtonVariantBuy != null && BuyButtonVariantClaim == null)
            {
                BuyButtonVariantBuy.gameObject.SetActive(true);
            }
            if (BuyButtonVariantClaim != null && BuyButtonVariantBuy == null)
            {
                BuyButtonVariantClaim.gameObject.SetActive(true);
            }

            // Either id may be null in the definition, so Init and BuyButtonClick check for that.
            CURRENT_PRICE = m_OfferDefinition._PurchaseId;
            OLD_PRICE = m_OfferDefinition._PurchaseIdOldPrice;
        }

        protected override void Start()
        {
            base.Start();
        }

        protected virtual void BuyButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            string firstImpresionAnalyticsMark = "firstImpresion-";
            // The prefix marks events only while the manager still reports the offer as created
            // for the first time, e.g. the label is "firstImpresion-ok" then, and plain "ok"
            // afterwards.
            if (!SpecialOfferManager.Instance.IsOfferCreatedFirstTime())
            {
                firstImpresionAnalyticsMark = string.Empty;
            }
            
            // The event value is the manager's time cast to long, which drops any fraction, and
            // the label joins offer id and variant with a dash.
            MainContext.Instance.LogEvent("OFFER", SpecialOfferManager.Instance.GetOfferCurrentId() + "-" + SpecialOfferManager.Instance.GetOfferCurrentVariant(), firstImpresionAnalyticsMark + "ok", (long)SpecialOfferManager.Instance.GetTime());
            // Without a product id, the offer id is bought with the flag true; otherwise the
            // product id is bought with the flag false.
            if (CURRENT_PRICE == null)
            {
                PaymentsScript.Instance.BuyItem(m_OfferDefinition._OfferId, true);
            }
            else
            {
                PaymentsScript.Instance.BuyItem(CURRENT_PRICE, false);
            }
        }

        protected virtual void OnCloseButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.CloseLastPopup();

            // On the first close of a newly created offer, the flag is cleared, activation
            // particles play and firstImpresion-cancel is logged; later closes refresh
            // cross-promotion and log cancel instead.
            if (SpecialOfferManager.Instance.IsOfferCreatedFirstTime())
            {
                SpecialOfferManager.Instance.IsOfferCreatedFirstTimeCancel();
                EffectHelper.Instance.ShowParticlesSpecialOfferActivated();
                MainContext.Instance.LogEvent("OFFER", SpecialOfferManager.Instance.GetOfferCurrentId() + "-" + SpecialOfferManager.Instance.GetOfferCurrentVariant(), "firstImpresion-cancel", (long)SpecialOfferManager.Instance.GetTime());
            }
            else
            {
                CrossPromo.Instance.Refresh();
                MainContext.Instance.LogEvent("OFFER", SpecialOfferManager.Instance.GetOfferCurrentId() + "-" + SpecialOfferManager.Instance.GetOfferCurrentVariant(), "cancel", (long)SpecialOfferManager.Instance.GetTime());
            }
        }

        public override void FadeIn()
        {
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
            // Both lookups are guarded because either id from the definition can be null; button
            // visibility is not recomputed here and stays as SetSettings set it in Awake.
            InitVirtualCurrencyPack((CURRENT_PRICE != null ? PaymentsScript.Instance.GetVirtualCurrencyPackByProductId(CURRENT_PRICE) : null), (OLD_PRICE !=null ? PaymentsScript.Instance.GetVirtualCurrencyPackByProductId(OLD_PRICE) : null));
        }

        private void InitVirtualCurrencyPack(VirtualCurrencyPack currentPrice, VirtualCurrencyPack oldPrice)
        {
   
                // The localized store string is used when present; otherwise the numeric price is
                // shown in invariant F format, e.g. 12.5 as "12.50".
                if (oldPrice != null && OldPriceText != null)
                {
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

            // A missing current pack next to a shown old price yields a zero in the old currency,
            // e.g. "0 €" when the definition has no _PurchaseId and the symbol trails.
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
        }

        protected override void Update()
        {
            base.Update();
            // Runs every frame; without a TimerText nothing is written.
            if (TimerText != null)
            {
                if (SpecialOfferManager.Instance.IsRunning())
                {
                    string offerId;
                    OfferDefinition offerDefinition;
                    string timeLeftText;
                    double timeLeft;
                    // Only the formatted time-left text is used, and the other out values are
                    // discarded.
                    SpecialOfferManager.Instance.GetOfferInfo(out offerId, out offerDefinition, out timeLeftText, out timeLeft);
                    TimerText.text = timeLeftText;
                }
                else
                {
                    // Shown once the manager reports the offer as no longer running.
                    TimerText.text = "Last chance";
                }
            }
        }


        #endregion


    }
}
