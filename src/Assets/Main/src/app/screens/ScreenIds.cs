/*
 * Holds the string identifiers for the start screen, the level screen and each popup, each equal
 * to its own constant name, for use wherever a screen is chosen by id. The same names and values
 * appear as the unprefixed entries of Prefabs, so an id taken from here also matches the prefab
 * name there.
 */
using System;

namespace Assets.Main.src.app.screens
{
    /// <summary>
    /// Static with only const members, so there is nothing to create or set up; each value is fixed
    /// when the using code compiles.
    /// </summary>
    public static class ScreenIds
    {
        public const string StartScreen = "StartScreen";

        public const string LevelScreen = "LevelScreen";
        public const string CreditsPopup = "CreditsPopup";

        public const string OptionsPopup = "OptionsPopup";

        public const string ShopPopup = "ShopPopup";
        public const string ShopLuckySpinsPopup = "ShopLuckySpinsPopup";
        public const string ShopPopupBestDeal = "ShopPopupBestDeal";
        public const string NoCashPopup = "NoCashPopup";
        public const string CouponPopup = "CouponPopup";

        public const string DoubleWinCardsPopup = "DoubleWinCardsPopup";

        public const string DailyBonusEndlesPopup = "DailyBonusEndlesPopup";
        public const string KolesoStastiaPopup = "KolesoStastiaPopup";

        public const string ActionGamesPopup = "ActionGamesPopup";

        public const string LevelUpPopup = "LevelUpPopup";
        public const string LevelUpUnlockSlotPopup = "LevelUpUnlockSlotPopup";
        public const string PayTablePopup = "PayTablePopup";

        public const string BigWinPopup = "BigWinPopup";

        public const string RateUsPopup = "RateUsPopup";
        public const string ExitGamePopup = "ExitGamePopup";
        public const string NoInternetPopup = "NoInternetPopup";

        public const string NoAdsPopup = "NoAdsPopup";
        public const string NeedLevelPopup = "NeedLevelPopup";
        public const string ComingSoonPopup = "ComingSoonPopup";

        public const string AdsMetaGamePopup = "AdsMetaGamePopup";

        public const string PurchaseRewardPopup = "PurchaseRewardPopup";

        public const string CrossPromoPopUp = "CrossPromoPopUp";
        public const string UpdateVersionPopup = "UpdateVersionPopup";

        /// <summary>
        /// Offer ids are numbered one to six; the banner variant of the sixth is its own id and
        /// does not follow the numbering.
        /// </summary>
        public const string OfferFirstTimeDealPopUp = "OfferFirstTimeDealPopUp";
        public const string Offer1PopUp = "Offer1PopUp";
        public const string Offer2PopUp = "Offer2PopUp";
        public const string Offer3PopUp = "Offer3PopUp";
        public const string Offer4PopUp = "Offer4PopUp";
        public const string Offer5MegaSalePopUp = "Offer5MegaSalePopUp";
        public const string Offer6RemoveAdsPopUp = "Offer6RemoveAdsPopUp";
        public const string Offer6RemoveAdsPopUpBanner = "Offer6RemoveAdsPopUpBanner";

        public const string Offer1Free = "Offer1Free";
        public const string Offer2Free = "Offer2Free";
        
        /// <summary>
        /// The five single-product ids differ only in their digit, so SignleProduct + n + PopUp for
        /// n from 1 to 5 yields each of them, e.g. n = 3 gives SignleProduct3PopUp.
        /// </summary>
        public const string SignleProduct1PopUp = "SignleProduct1PopUp"; //Single products fir Hard packs
        public const string SignleProduct2PopUp = "SignleProduct2PopUp";
        public const string SignleProduct3PopUp = "SignleProduct3PopUp";
        public const string SignleProduct4PopUp = "SignleProduct4PopUp";
        public const string SignleProduct5PopUp = "SignleProduct5PopUp";
    }
}
