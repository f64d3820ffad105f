/*
 * Gathers, as string constants, the names used to find screens, popups, slot levels, per-level
 * item and paytable assets, and shared effect prefabs. The screen and popup names carry no folder,
 * while the rest are relative paths of the form folder/name. Because these are const, their values
 * are copied into each place that uses them when that code compiles, so a renamed asset needs only
 * the string changed here but every user rebuilt.
 */
using System;

namespace Assets.Main.src.app
{
    static class Prefabs
    {
        /// <summary>
        /// Each screen and popup value from here down to SignleProduct5PopUp is identical to the
        /// constant of the same name in ScreenIds, so a value read from either class names the same
        /// thing; a change made here and not there splits them.
        /// </summary>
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
        /// Offer popups are numbered one to six, plus a banner variant of the sixth that is a
        /// separate name and so a separate lookup.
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

        public const string SignleProduct1PopUp = "SignleProduct1PopUp"; //Single products fir Hard packs
        public const string SignleProduct2PopUp = "SignleProduct2PopUp";
        public const string SignleProduct3PopUp = "SignleProduct3PopUp";
        public const string SignleProduct4PopUp = "SignleProduct4PopUp";
        public const string SignleProduct5PopUp = "SignleProduct5PopUp";


        /* ================================ NEW GAMES */

        public const string LevelSizzling = "Levels/Sizzling";
        /// <summary>
        /// Level paths live under Levels/, including LevelSizzling just above; each level has a
        /// matching entry in the ValecItems and Paytables groups below.
        /// </summary>
        public const string LevelBooks = "Levels/Books";
        public const string LevelChipRunner = "Levels/ChipRunner";
        public const string LevelMultiplay81 = "Levels/Multiplay81";
        public const string LevelLucky = "Levels/Lucky";
        public const string LevelJokerPlus2 = "Levels/JokerPlus2";
        public const string LevelJokerStrong = "Levels/JokerStrong";

        /// <summary>
        /// Item paths are built as ValecItems/ plus the level suffix plus ValecItem, e.g. Books
        /// gives ValecItems/BooksValecItem.
        /// </summary>
        public const string SizzlingValecItem = "ValecItems/SizzlingValecItem";
        public const string BooksValecItem = "ValecItems/BooksValecItem";
        public const string ChipRunnerValecItem = "ValecItems/ChipRunnerValecItem";
        public const string Multiplay81ValecItem = "ValecItems/Multiplay81ValecItem";
        public const string LuckyValecItem = "ValecItems/LuckyValecItem";
        public const string JokerPlus2ValecItem = "ValecItems/JokerPlus2ValecItem";
        public const string JokerStrongValecItem = "ValecItems/JokerStrongValecItem";

        /// <summary>
        /// Paytable paths mostly follow Paytables/PayTable plus the level suffix, but Lucky maps to
        /// PayTableLuckyLuck, so a path built from the suffix alone would miss that entry.
        /// </summary>
        public const string PayTableSizzling = "Paytables/PayTableSizzling";
        public const string PayTableBooks = "Paytables/PayTableBooks";
        public const string PayTableChipRunner = "Paytables/PayTableChipRunner";
        public const string PayTableMultiplay81 = "Paytables/PayTableMultiplay81";
        public const string PayTableLuckyLuck = "Paytables/PayTableLuckyLuck";
        public const string PayTableJokerPlus2 = "Paytables/PayTableJokerPlus2";
        public const string PayTableJokerStrong = "Paytables/PayTableJokerStrong";

        /// <summary>
        /// Shared effect and UI pieces sit under Prefabs/; the Old and 2 entries are separate
        /// names, so each is looked up on its own.
        /// </summary>
        public const string CoinPoolable = "Prefabs/CoinPoolable";
        public const string CoinPoolableOld = "Prefabs/CoinPoolableOld";
        public const string ParticleSpecialOfferActivated = "Prefabs/ParticleSpecialOfferActivated";
        public const string ParticleCoinsFall = "Prefabs/ParticleCoinsFall";
        public const string ParticleCoinsFall2 = "Prefabs/ParticleCoinsFall2";
        public const string ParticleStarsSmall = "Prefabs/ParticleStarsSmall";
        public const string ParticleChangeAG = "Prefabs/ParticleChangeAG";
        public const string ParticlesWinAG = "Prefabs/ParticlesWinAG";
        public const string ParticlesWin6AG = "Prefabs/ParticlesWin6AG";
        public const string ParticleGeneratorAG = "Prefabs/ParticleGeneratorAG";

        public const string ParticlesSwitchHotWheel = "Prefabs/ParticlesSwitchHotWheel";
        public const string ParticlesSwitchLuckyWheel = "Prefabs/ParticlesSwitchLuckyWheel";

        public const string DailyBonusItem = "Prefabs/DailyBonusItem";

        public const string ListaBot = "Prefabs/ListaBot";

        public const string RemoveAdsButton = "Prefabs/RemoveAdsButton";
    }
}
