/*
 * Defines the concrete special-offer popups. Each one overrides SetSettings to ignore its argument
 * and pass a fixed offer id to ASpecialOfferPopupView, which resolves the definition, button
 * variant and product ids. Offer1PopUp also wires its own Accept and Reject buttons to the
 * inherited buy and close handlers.
 */
using Assets.Main.src.app.specialOffer;
using Soomla;
using Soomla.Store;
using UnityEngine.UI;


namespace Assets.Main.src.app.screens.shop.specialOffer

{

class Offer1Free : ASpecialOfferPopupView
    {
        protected override void SetSettings(string offerId)
        {
            base.SetSettings("OFFER_FREE_1");
        }
    }
public class Offer1PopUp : ASpecialOfferPopupView
    {
        public Button Accept;
        public Button Reject;
        /// <summary>
        /// Accept and Reject are wired before base.Awake without a null check, unlike the inherited
        /// buy buttons, so both must be assigned in the scene.
        /// </summary>
        protected override void Awake()
        {
            Accept.onClick.AddListener(BuyButtonClick);
            Reject.onClick.AddListener(OnCloseButtonClick);
            base.Awake();
        }

        protected override void SetSettings(string offerId)
        {
            base.SetSettings("OFFER_1");
        }
    }
    class Offer2Free : ASpecialOfferPopupView
    {
        protected override void SetSettings(string offerId)
        {
            base.SetSettings("OFFER_FREE_2");
        }
    }
    class Offer2PopUp : ASpecialOfferPopupView
    {
        protected override void SetSettings(string offerId)
        {
            base.SetSettings("OFFER_2");
        }
    }
    class Offer3PopUp : ASpecialOfferPopupView
    {
        protected override void SetSettings(string offerId)
        {
            base.SetSettings("OFFER_3");
        }
    }
    class Offer4PopUp : ASpecialOfferPopupView
    {
        protected override void SetSettings(string offerId)
        {
            base.SetSettings("OFFER_4");
        }
    }
    class Offer5MegaSalePopUp : ASpecialOfferPopupView
    {
        protected override void SetSettings(string offerId)
        {
            base.SetSettings("OFFER_5_MEGA_SALE");
        }
    }
    /// <summary>
    /// Shares the OFFER_6_REMOVE_ADS id with Offer6RemoveAdsPopUp, so both resolve the same
    /// definition, product ids and variant.
    /// </summary>
    public class Offer6RemoveAdsBannerPopUp : ASpecialOfferPopupView
    {
        protected override void SetSettings(string offerId)
        {
            base.SetSettings("OFFER_6_REMOVE_ADS");
        }
    }
    class Offer6RemoveAdsPopUp : ASpecialOfferPopupView
    {
        protected override void SetSettings(string offerId)
        {
            base.SetSettings("OFFER_6_REMOVE_ADS");
        }
    }
    class FirstTimeDealPopUpView : ASpecialOfferPopupView
    {
        protected override void SetSettings(string offerId)
        {
            // Replaces the argument, which is the null passed from Awake, with the fixed id before
            // calling the base.
            offerId = "FIRST_TIME_DEAL";
            base.SetSettings(offerId);
        }
    }
}
