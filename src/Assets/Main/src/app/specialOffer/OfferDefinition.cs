/*
 * Holds one special offer's settings. The string constants name the known offer IDs, and the
 * constructor copies its ten arguments into public fields one for one. Nothing is validated or
 * derived here.
 */
namespace Assets.Main.src.app.specialOffer
{
    public class OfferDefinition
    {
        /// <summary>
        /// Compile-time offer identifiers, each equal to its own name without the leading
        /// underscore.
        /// </summary>
        public const string _FIRST_TIME_DEAL = "FIRST_TIME_DEAL";
        public const string _OFFER_1 = "OFFER_1";
        public const string _OFFER_2 = "OFFER_2";
        public const string _OFFER_3 = "OFFER_3";
        public const string _OFFER_4 = "OFFER_4";
        public const string _OFFER_5_MEGA_SALE = "OFFER_5_MEGA_SALE";
        public const string _OFFER_6_REMOVE_ADS = "OFFER_6_REMOVE_ADS";
        public const string _OFFER_FREE_1 = "OFFER_FREE_1";
        public const string _OFFER_FREE_2 = "OFFER_FREE_2";

        /// <summary>
        /// Purchase identifiers for the current price and for the old price.
        /// </summary>
        public string _PurchaseId;
        public string _PurchaseIdOldPrice;
        public int _Spins;
        public int _Coins;
        public int _GenerateTimes;
        public float _TimeDuration;
        public int _CountOfGenerateTime;

        public string _OfferId;
        public string _OfferScreenPopUp;
        /// <summary>
        /// Stored by reference, so later changes to the caller's array show through here.
        /// </summary>
        public string[] _ButtonVariants;

        /// <summary>
        /// The parameter order differs from the field declaration order, so callers must match
        /// arguments by position: offerId comes first and countOfGenerateTime last.
        /// </summary>
        public OfferDefinition(string offerId, string offerScreenPopUp, string[] buttonVariants, float timeDuration,
                               int generateTimes, int coins, int spins,
                               string purchaseId, string purchaseIdOldPrice, int countOfGenerateTime)
        {
            _OfferId = offerId;
            _OfferScreenPopUp = offerScreenPopUp;
            _ButtonVariants = buttonVariants;
            _TimeDuration = timeDuration;
            _GenerateTimes = generateTimes;
            _Coins = coins;
            _Spins = spins;
            _PurchaseId = purchaseId;
            _PurchaseIdOldPrice = purchaseIdOldPrice;
            _CountOfGenerateTime = countOfGenerateTime;
        }
    }
}
