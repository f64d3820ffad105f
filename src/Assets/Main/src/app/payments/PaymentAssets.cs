using Soomla.Store;

namespace Assets.Main.src.app.payments
{
    public class PaymentAssets : IStoreAssets
    {
        #region Currency PRODUCTS

        public const string SOFT_CURRENCY_ID = "soft_currency";
        public const string ACTION_GAMES_ID = "action_games";
        public const string SUPER_GAMES_ID = "super_games";
        public const string HYPER_GAMES_ID = "hyper_games";
        public const string MEGA_GAMES_ID = "mega_games";
        public const string LUCKY_SPINS = "lucky_spins";

        /// <summary>
        /// The item ID is the key that packs use to name their currency. The name and description
        /// play no part in lookups.
        /// </summary>
        public static VirtualCurrency SoftCurrency = new VirtualCurrency(
          "SOFT_CURRENCY",			// name
          "",						// description
          SOFT_CURRENCY_ID			// item id
        );
        public static VirtualCurrency ActionGames = new VirtualCurrency(
          "ACTION_GAMES",			// name
          "",						// description
          ACTION_GAMES_ID			// item id
        );
        public static VirtualCurrency SuperGames = new VirtualCurrency(
          "SUPER_GAMES",			// name
          "",						// description
          SUPER_GAMES_ID			// item id
        );
        public static VirtualCurrency HyperGames = new VirtualCurrency(
          "HYPER_GAMES",			// name
          "",						// description
          HYPER_GAMES_ID			// item id
        );
        public static VirtualCurrency MegaGames = new VirtualCurrency(
          "MEGA_GAMES",				// name
          "",						// description
          MEGA_GAMES_ID			// item id
        );
        public static VirtualCurrency LuckySpins = new VirtualCurrency(
          "LUCKY_SPINS",			// name
          "",						// description
          LUCKY_SPINS			// item id
        );

        #endregion


        #region Currency Packs PRODUCTS

        /// <summary>
        /// Changing any of these IDs makes the store treat the pack as a new product. Earlier
        /// purchases under the old string no longer match any registered pack.
        /// </summary>
        public const string SOFT_CURRENCY_PACK_1_ID = "soft_currency_pack_1_new";
        public const string SOFT_CURRENCY_PACK_2_ID = "soft_currency_pack_2_new";
        public const string SOFT_CURRENCY_PACK_3_ID = "soft_currency_pack_3_new";
        public const string SOFT_CURRENCY_PACK_4_ID = "soft_currency_pack_4_new";
        public const string SOFT_CURRENCY_PACK_5_ID = "soft_currency_pack_5_new";
        public const string SOFT_CURRENCY_PACK_6_ID = "soft_currency_pack_6_new";

        public const string SOFT_CURRENCY_PACK_1_SPECIAL_ID = "soft_currency_pack_special_1_new";
        public const string SOFT_CURRENCY_PACK_2_SPECIAL_ID = "soft_currency_pack_special_2_new";
        public const string SOFT_CURRENCY_PACK_3_SPECIAL_ID = "soft_currency_pack_special_3_new";
        public const string SOFT_CURRENCY_PACK_4_SPECIAL_ID = "soft_currency_pack_special_4_new";

        public const string LUCKY_SPINS_PACK_1_ID = "lucky_spins_pack_1_new2";
        public const string LUCKY_SPINS_PACK_2_ID = "lucky_spins_pack_2_new2";
        public const string LUCKY_SPINS_PACK_3_ID = "lucky_spins_pack_3_new2";
        public const string LUCKY_SPINS_PACK_4_ID = "lucky_spins_pack_4_new2";
        public const string LUCKY_SPINS_PACK_5_ID = "lucky_spins_pack_5_new2";
        public const string LUCKY_SPINS_PACK_6_ID = "lucky_spins_pack_6_new2";

        /// <summary>
        /// The CURRENT and OLD constants are separate market product IDs. Both must stay registered
        /// while either can still be purchased or restored.
        /// </summary>
        public const string SPECIAL_OFFER_FIRST_TIME_DEAL_CURRENT = "soft_currency_pack_start_offer";

        public const string SPECIAL_OFFER_1_CURRENT = "special_offer_credit_spins_sale_new";
        public const string SPECIAL_OFFER_1_OLD = "special_offer_credit_spins";

        public const string SPECIAL_OFFER_2_CURRENT = "special_offer_credit_spins_sale_new2";
        public const string SPECIAL_OFFER_2_OLD = "special_offer_credit_spins2";

        public const string SPECIAL_OFFER_3_CURRENT = "special_offer_credit_spins_sale_new3";
        public const string SPECIAL_OFFER_3_OLD = "special_offer_credit_spins3";

        public const string SPECIAL_OFFER_4_CURRENT = "special_offer_credit_spins_sale_new4";
        public const string SPECIAL_OFFER_4_OLD = "special_offer_credit_spins4";

        public const string SPECIAL_OFFER_5_MEGA_SALE_CURRENT = "special_offer_credit_spins_sale_new5";
        public const string SPECIAL_OFFER_5_MEGA_SALE_OLD = "special_offer_credit_spins3";

        public const string SPECIAL_OFFER_6_REMOVE_ADS_CURRENT = "special_offer_credit_spins_sale_new6";
        public const string SPECIAL_OFFER_6_REMOVE_ADS_OLD = "special_offer_credit_spins2";

        public const string SPECIAL_OFFER_1_FREE_OLD = "lucky_spins_pack_1";

        /// <summary>
        /// The six credit packs give more credits per unit price as the price rises. Pack 1 gives
        /// 6000 / 2.99 ≈ 2007 credits per unit, and pack 6 gives 1200000 / 99.99 ≈ 12001. Each
        /// pack's item ID is also its market product ID, and GetBasePrice depends on that match.
        /// </summary>
        public static VirtualCurrencyPack SoftCurrencyPack1 = new VirtualCurrencyPack(
          "CREDITS PACK 6000",							// name
          "ADD 6000 CREDITS",							// description
          SOFT_CURRENCY_PACK_1_ID,							// item id
          6000,										    // number of currency units
          SOFT_CURRENCY_ID,								    // the currency associated with this pack
          new PurchaseWithMarket(SOFT_CURRENCY_PACK_1_ID, 2.99)	// the cost of the pack in the market
        );
        public static VirtualCurrencyPack SoftCurrencyPack2 = new VirtualCurrencyPack(
          "CREDITS PACK 18000",							// name
          "ADD 18000 CREDITS",							// description
          SOFT_CURRENCY_PACK_2_ID,							// item id
          18000,										    // number of currency units
          SOFT_CURRENCY_ID,								    // the currency associated with this pack
          new PurchaseWithMarket(SOFT_CURRENCY_PACK_2_ID, 5.99)	// the cost of the pack in the market
        );
        public static VirtualCurrencyPack SoftCurrencyPack3 = new VirtualCurrencyPack(
          "CREDITS PACK 50000",							// name
          "ADD 50000 CREDITS",							// description
          SOFT_CURRENCY_PACK_3_ID,							// item id
          50000,									        // number of currency units
          SOFT_CURRENCY_ID,								    // the currency associated with this pack
          new PurchaseWithMarket(SOFT_CURRENCY_PACK_3_ID, 9.99)	// the cost of the pack in the market
        );
        public static VirtualCurrencyPack SoftCurrencyPack4 = new VirtualCurrencyPack(
          "CREDITS PACK 140000",							// name
          "ADD 140000 CREDITS",							// description
          SOFT_CURRENCY_PACK_4_ID,							// item id
          140000,										    // number of currency units
          SOFT_CURRENCY_ID,								    // the currency associated with this pack
          new PurchaseWithMarket(SOFT_CURRENCY_PACK_4_ID, 19.99)	// the cost of the pack in the market
        );
        public static VirtualCurrencyPack SoftCurrencyPack5 = new VirtualCurrencyPack(
          "CREDITS PACK 400000",							// name
          "ADD 400000 CREDITS",							// description
          SOFT_CURRENCY_PACK_5_ID,							// item id
          400000,										    // number of currency units
          SOFT_CURRENCY_ID,								    // the currency associated with this pack
          new PurchaseWithMarket(SOFT_CURRENCY_PACK_5_ID, 49.99)	// the cost of the pack in the market
        );
        public static VirtualCurrencyPack SoftCurrencyPack6 = new VirtualCurrencyPack(
          "CREDITS PACK 1200000",							// name
          "ADD 1200000 CREDITS",							// description
          SOFT_CURRENCY_PACK_6_ID,							// item id
          1200000,									    // number of currency units
          SOFT_CURRENCY_ID,								    // the currency associated with this pack
          new PurchaseWithMarket(SOFT_CURRENCY_PACK_6_ID, 99.99)	// the cost of the pack in the market
        );

        /// <summary>
        /// This deal grants 0 units through the pack itself, so its 9.99 price is the only value
        /// taken from this definition by GetBasePrice. Any credits the player receives are granted
        /// outside this pack definition.
        /// </summary>
        public static VirtualCurrencyPack SpecialOfferFirstTimeDeal = new VirtualCurrencyPack(
            "CREDITS PACK 400000", // name
            "ADD 400000 CREDITS", // description
            SPECIAL_OFFER_FIRST_TIME_DEAL_CURRENT, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_FIRST_TIME_DEAL_CURRENT, 9.99) // the cost of the pack in the market
          );

        /// <summary>
        /// Each special offer grants 0 units of soft currency through the pack itself. The pack
        /// only carries a product ID and a price, and any credits or spins come from elsewhere.
        /// Current and _Old variants differ only in ID and price. For example, offer 1 is 2.99 now
        /// against 11.99 under the old ID.
        /// </summary>
        public static VirtualCurrencyPack SpecialOffer1_Old = new VirtualCurrencyPack(
            "Special offer Credit & Lucky Spins", // name
            "Special offer Credit & Lucky Spins", // description
            SPECIAL_OFFER_1_OLD, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_1_OLD, 11.99) // the cost of the pack in the market
          );

        public static VirtualCurrencyPack SpecialOffer1 = new VirtualCurrencyPack(
            "Special offer Credit & Lucky Spins", // name
            "Special offer Credit & Lucky Spins", // description
            SPECIAL_OFFER_1_CURRENT, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_1_CURRENT, 2.99) // the cost of the pack in the market
          );

        public static VirtualCurrencyPack SpecialOffer2 = new VirtualCurrencyPack(
            "Special offer Credit & Lucky Spins", // name
            "Special offer Credit & Lucky Spins", // description
            SPECIAL_OFFER_2_CURRENT, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_2_CURRENT, 5.99) // the cost of the pack in the market
          );

        public static VirtualCurrencyPack SpecialOffer2_Old = new VirtualCurrencyPack(
            "Special offer Credit & Lucky Spins", // name
            "Special offer Credit & Lucky Spins", // description
            SPECIAL_OFFER_2_OLD, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_2_OLD, 23.99) // the cost of the pack in the market
          );

        public static VirtualCurrencyPack SpecialOffer3 = new VirtualCurrencyPack(
            "Special offer Credit & Lucky Spins", // name
            "Special offer Credit & Lucky Spins", // description
            SPECIAL_OFFER_3_CURRENT, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_3_CURRENT, 13.99) // the cost of the pack in the market
          );

        public static VirtualCurrencyPack SpecialOffer3_Old = new VirtualCurrencyPack(
            "Special offer Credit & Lucky Spins", // name
            "Special offer Credit & Lucky Spins", // description
            SPECIAL_OFFER_3_OLD, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_3_OLD, 55.99) // the cost of the pack in the market
          );

        public static VirtualCurrencyPack SpecialOffer4 = new VirtualCurrencyPack(
            "Special offer Credit & Lucky Spins", // name
            "Special offer Credit & Lucky Spins", // description
            SPECIAL_OFFER_4_CURRENT, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_4_CURRENT, 26.99) // the cost of the pack in the market
          );

        public static VirtualCurrencyPack SpecialOffer4_Old = new VirtualCurrencyPack(
            "Special offer Credit & Lucky Spins", // name
            "Special offer Credit & Lucky Spins", // description
            SPECIAL_OFFER_4_OLD, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_4_OLD, 107.99) // the cost of the pack in the market
          );

        public static VirtualCurrencyPack SpecialOffer5MegaSale = new VirtualCurrencyPack(
            "Special offer Credit & Lucky Spins", // name
            "Special offer Credit & Lucky Spins", // description
            SPECIAL_OFFER_5_MEGA_SALE_CURRENT, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_5_MEGA_SALE_CURRENT, 9.99) // the cost of the pack in the market
          );

        public static VirtualCurrencyPack SpecialOffer5MegaSale_Old = new VirtualCurrencyPack(
            "Special offer Credit & Lucky Spins", // name
            "Special offer Credit & Lucky Spins", // description
            SPECIAL_OFFER_5_MEGA_SALE_OLD, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_5_MEGA_SALE_OLD, 55.99) // the cost of the pack in the market
          );

        public static VirtualCurrencyPack SpecialOffer6RemoveAds = new VirtualCurrencyPack(
            "Special offer Credit & Lucky Spins", // name
            "Special offer Credit & Lucky Spins", // description
            SPECIAL_OFFER_6_REMOVE_ADS_CURRENT, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_6_REMOVE_ADS_CURRENT, 4.99) // the cost of the pack in the market
          );

        public static VirtualCurrencyPack SpecialOffer6RemoveAds_Old = new VirtualCurrencyPack(
            "Special offer Credit & Lucky Spins", // name
            "Special offer Credit & Lucky Spins", // description
            SPECIAL_OFFER_6_REMOVE_ADS_OLD, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_6_REMOVE_ADS_OLD, 23.99) // the cost of the pack in the market
          );

        /// <summary>
        /// The item ID here is an older lucky spins product ID, priced at 0.99. It is registered as
        /// a soft currency pack with 0 units, not as a lucky spins pack.
        /// </summary>
        public static VirtualCurrencyPack SpecialOffer1Free = new VirtualCurrencyPack(
            "Special offer Credit & Lucky Spins", // name
            "Special offer Credit & Lucky Spins", // description
            SPECIAL_OFFER_1_FREE_OLD, // item id
            0, // number of currency units
            SOFT_CURRENCY_ID, // the currency associated with this pack
            new PurchaseWithMarket(SPECIAL_OFFER_1_FREE_OLD, 0.99) // the cost of the pack in the market
          );

        /// <summary>
        /// A LifetimeVG can be owned at most once, so each of these special credit packs can be
        /// bought only once per player. The name states the credits, but the good itself carries no
        /// currency amount.
        /// </summary>
        public static LifetimeVG SoftCurrencyPackSpecial1 = new LifetimeVG(
          "CREDITS PACK 50000",							// name
          "ADD 50000 CREDITS",							// description
          SOFT_CURRENCY_PACK_1_SPECIAL_ID,					// item id
          new PurchaseWithMarket(SOFT_CURRENCY_PACK_1_SPECIAL_ID, 4.99)	// the cost of the pack in the market
        );
        public static LifetimeVG SoftCurrencyPackSpecial2 = new LifetimeVG(
          "CREDITS PACK 140000",							// name
          "ADD 140000 CREDITS",							// description
          SOFT_CURRENCY_PACK_2_SPECIAL_ID,					// item id
          new PurchaseWithMarket(SOFT_CURRENCY_PACK_2_SPECIAL_ID, 9.99)	// the cost of the pack in the market
        );
        public static LifetimeVG SoftCurrencyPackSpecial3 = new LifetimeVG(
          "CREDITS PACK 400000",							// name
          "ADD 400000 CREDITS",							// description
          SOFT_CURRENCY_PACK_3_SPECIAL_ID,					// item id
          new PurchaseWithMarket(SOFT_CURRENCY_PACK_3_SPECIAL_ID, 24.99)	// the cost of the pack in the market
        );
        public static LifetimeVG SoftCurrencyPackSpecial4 = new LifetimeVG(
          "CREDITS PACK 1200000",							// name
          "ADD 1200000 CREDITS",							// description
          SOFT_CURRENCY_PACK_4_SPECIAL_ID,					// item id
          new PurchaseWithMarket(SOFT_CURRENCY_PACK_4_SPECIAL_ID, 49.99)	// the cost of the pack in the market
        );

        /// <summary>
        /// The units are lucky spins, not credits, because the pack is tied to the LUCKY_SPINS
        /// currency ID. Spins per unit price rise across the six packs: pack 1 gives 4 / 1.99 ≈
        /// 2.0, and pack 6 gives 150 / 24.99 ≈ 6.0.
        /// </summary>
        public static VirtualCurrencyPack LuckySpinsPack1 = new VirtualCurrencyPack(
          "LuckySpinsPack1",				            // name
          "LuckySpinsPack1",                            // description
          LUCKY_SPINS_PACK_1_ID,				        // item id
          4,									            // number of currency units
          LUCKY_SPINS,						            // the currency associated with this pack
          new PurchaseWithMarket(LUCKY_SPINS_PACK_1_ID, 1.99)		// the cost of the pack in the market
        );
        public static VirtualCurrencyPack LuckySpinsPack2 = new VirtualCurrencyPack(
          "LuckySpinsPack2",				            // name
          "LuckySpinsPack2",			                // description
          LUCKY_SPINS_PACK_2_ID,			            // item id
          15,									            // number of currency units
          LUCKY_SPINS,						            // the currency associated with this pack
          new PurchaseWithMarket(LUCKY_SPINS_PACK_2_ID, 4.99)		// the cost of the pack in the market
        );
        public static VirtualCurrencyPack LuckySpinsPack3 = new VirtualCurrencyPack(
          "LuckySpinsPack3",				            // name
          "LuckySpinsPack3",					        // description
          LUCKY_SPINS_PACK_3_ID,				        // item id
          35,									            // number of currency units
          LUCKY_SPINS,						            // the currency associated with this pack
          new PurchaseWithMarket(LUCKY_SPINS_PACK_3_ID, 9.99)		// the cost of the pack in the market
        );
        public static VirtualCurrencyPack LuckySpinsPack4 = new VirtualCurrencyPack(
          "LuckySpinsPack4",				            // name
          "LuckySpinsPack4",				            // description
          LUCKY_SPINS_PACK_4_ID,				        // item id
          60,						                        // number of currency units
          LUCKY_SPINS,						            // the currency associated with this pack
          new PurchaseWithMarket(LUCKY_SPINS_PACK_4_ID, 13.99)		// the cost of the pack in the market
        );
        public static VirtualCurrencyPack LuckySpinsPack5 = new VirtualCurrencyPack(
          "LuckySpinsPack5",				            // name
          "LuckySpinsPack5",				            // description
          LUCKY_SPINS_PACK_5_ID,				        // item id
          100,						                    // number of currency units
          LUCKY_SPINS,					                // the currency associated with this pack
          new PurchaseWithMarket(LUCKY_SPINS_PACK_5_ID, 19.99)		// the cost of the pack in the market
        );
        public static VirtualCurrencyPack LuckySpinsPack6 = new VirtualCurrencyPack(
          "LuckySpinsPack6",                        // name
          "LuckySpinsPack6",                        // description
          LUCKY_SPINS_PACK_6_ID,					// item id
          150,                                     // number of currency units
          LUCKY_SPINS,                            // the currency associated with this pack
          new PurchaseWithMarket(LUCKY_SPINS_PACK_6_ID, 24.99)        // the cost of the pack in the market
        );

        #endregion

        /// <summary>
        /// Soomla compares this number with its stored copy of the asset metadata. Changing the
        /// catalogue without changing the version can leave the stored definitions in use.
        /// </summary>
        public int GetVersion()
        {
            return SettingsConstats.APP_VERSION;
        }

        /// <summary>
        /// Every currency that a pack names must appear here, or that pack refers to an
        /// unregistered currency. LuckySpins is the currency that all six lucky spins packs credit.
        /// </summary>
        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[]{ SoftCurrency, ActionGames, SuperGames, HyperGames, MegaGames, LuckySpins };
        }

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            // Every pack whose product ID can still be bought or restored must stay in this list.
            // The store can only match a purchase to a pack whose ID is registered here, which is
            // why the _Old offers and SpecialOffer1Free remain listed next to the current ones.
            // Order has no effect on lookups, but GetBasePrice walks the registered packs in order
            // and returns the first ID that matches.
            return new VirtualCurrencyPack[] { SoftCurrencyPack1, SoftCurrencyPack2, SoftCurrencyPack3, SoftCurrencyPack4, SoftCurrencyPack5, SoftCurrencyPack6,
                SpecialOfferFirstTimeDeal, SpecialOffer1, SpecialOffer1_Old,SpecialOffer2, SpecialOffer2_Old, SpecialOffer3, SpecialOffer3_Old, SpecialOffer4, SpecialOffer4_Old, 
                SpecialOffer5MegaSale, SpecialOffer5MegaSale_Old, SpecialOffer6RemoveAds, SpecialOffer6RemoveAds_Old, SpecialOffer1Free,
                LuckySpinsPack1, LuckySpinsPack2, LuckySpinsPack3, LuckySpinsPack4, LuckySpinsPack5, LuckySpinsPack6 };
        }

        /// <summary>
        /// Only the four one-time credit packs are goods. All other purchasable items are currency
        /// packs.
        /// </summary>
        public VirtualGood[] GetGoods()
        {
            return new VirtualGood[] { SoftCurrencyPackSpecial1, SoftCurrencyPackSpecial2, SoftCurrencyPackSpecial3, SoftCurrencyPackSpecial4 };
        }

        /// <summary>
        /// The store uses no categories. An empty array is returned, not null.
        /// </summary>
        public VirtualCategory[] GetCategories()
        {
            return new VirtualCategory[] { };
        }

        /// <summary>
        /// Looks up by market product ID, not by item ID; in this catalogue the two are always the
        /// same string, so either works for the items defined here. It reads the catalogue held by
        /// StoreInfo rather than the static fields, so it only finds items after the store has been
        /// initialised with these assets. Currency packs are searched before goods and the first
        /// match wins. An unknown ID returns 0, which reads the same as a free item, so callers
        /// cannot tell "not found" from "price zero".
        /// </summary>
        public static double GetBasePrice(string productId)
        {
            for (int i = 0; i < StoreInfo.CurrencyPacks.Count; i++)
            {
                VirtualCurrencyPack item = StoreInfo.CurrencyPacks[i];
                // The cast assumes every pack is bought through the market. All packs here use
                // PurchaseWithMarket, but a pack bought with virtual currency would make this cast
                // throw instead of being skipped.
                var purchase = (PurchaseWithMarket)item.PurchaseType;
                if (purchase.MarketItem.ProductId == productId)
                    return purchase.MarketItem.Price;
            }

            for (int i = 0; i < StoreInfo.Goods.Count; i++)
            {
                VirtualGood item = StoreInfo.Goods[i];
                // Same cast rule as for the currency packs. Every good in GetGoods uses
                // PurchaseWithMarket; one bought with virtual currency would throw here.
                var purchase = (PurchaseWithMarket)item.PurchaseType;
                if (purchase.MarketItem.ProductId == productId)
                    return purchase.MarketItem.Price;
            }

            // A return value of 0 means no registered pack or good has this product ID.
            return 0;
        }
    }
}
