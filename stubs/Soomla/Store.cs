// Stand-in for the Soomla Unity store: the catalogue (IStoreAssets, SoomlaStore.Initialize,
// StoreInfo), the balances (StoreInventory, kept in UnityEngine.PlayerPrefs under a key per item id)
// and the store events the game listens to (StoreEvents). Market purchases go to MarketBilling.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    /// <summary>The game's catalogue.</summary>
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualGood[] GetGoods();
        VirtualCategory[] GetCategories();
    }

    public static class SoomlaStore
    {
        /// <summary>Registers the catalogue in StoreInfo, then raises OnSoomlaStoreInitialized.</summary>
        public static void Initialize(IStoreAssets storeAssets)
        {
            StoreInfo.Register(storeAssets);
            Debug.Log("Store initialized (assets version " + storeAssets.GetVersion() + ")");
            StoreEvents.RaiseSoomlaStoreInitialized();
        }
    }

    /// <summary>The registered catalogue (empty until SoomlaStore.Initialize).</summary>
    public static class StoreInfo
    {
        public static List<VirtualCurrencyPack> CurrencyPacks { get; private set; } = new List<VirtualCurrencyPack>();
        public static List<VirtualGood> Goods { get; private set; } = new List<VirtualGood>();
        static List<VirtualCurrency> s_currencies = new List<VirtualCurrency>();
        static List<VirtualCategory> s_categories = new List<VirtualCategory>();
        static Dictionary<string, VirtualItem> s_byId = new Dictionary<string, VirtualItem>();

        internal static void Register(IStoreAssets assets)
        {
            s_currencies = new List<VirtualCurrency>(assets.GetCurrencies() ?? new VirtualCurrency[0]);
            CurrencyPacks = new List<VirtualCurrencyPack>(assets.GetCurrencyPacks() ?? new VirtualCurrencyPack[0]);
            Goods = new List<VirtualGood>(assets.GetGoods() ?? new VirtualGood[0]);
            s_categories = new List<VirtualCategory>(assets.GetCategories() ?? new VirtualCategory[0]);
            s_byId = new Dictionary<string, VirtualItem>();
            foreach (var item in s_currencies) s_byId[item.ItemId] = item;
            foreach (var item in CurrencyPacks) s_byId[item.ItemId] = item;
            foreach (var item in Goods) s_byId[item.ItemId] = item;
        }

        internal static VirtualItem Find(string itemId)
        {
            return itemId != null && s_byId.TryGetValue(itemId, out var item) ? item : null;
        }
    }

    public static class StoreEvents
    {
        public static event Action OnSoomlaStoreInitialized;
        public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
        public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;

        internal static void RaiseSoomlaStoreInitialized() => OnSoomlaStoreInitialized?.Invoke();
        internal static void RaiseCurrencyBalanceChanged(VirtualCurrency currency, int balance, int amountAdded) =>
            OnCurrencyBalanceChanged?.Invoke(currency, balance, amountAdded);
        internal static void RaiseGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) =>
            OnGoodBalanceChanged?.Invoke(good, balance, amountAdded);
        internal static void RaiseItemPurchased(PurchasableVirtualItem item, string payload) =>
            OnItemPurchased?.Invoke(item, payload);
        internal static void RaiseMarketPurchase(PurchasableVirtualItem item, string payload, Dictionary<string, string> extra) =>
            OnMarketPurchase?.Invoke(item, payload, extra);
    }

    /// <summary>
    /// Balances of currencies and goods, in PlayerPrefs under "soomla_balance_" + item id. A
    /// balance never goes below 0; a LifetimeVG's is 0 or 1. A pack has no balance of its own:
    /// giving n of it gives n x CurrencyAmount of its currency.
    /// </summary>
    public static class StoreInventory
    {
        const string KeyPrefix = "soomla_balance_";

        /// <summary>
        /// An id that is not in the catalogue reads as 0 here, while Soomla's GetItemBalance throws
        /// VirtualItemNotFoundException for it.
        /// </summary>
        public static int GetItemBalance(string itemId)
        {
            return PlayerPrefs.GetInt(KeyPrefix + itemId, 0);
        }

        public static void GiveItem(string itemId, int amount)
        {
            Change(itemId, amount);
        }

        public static void TakeItem(string itemId, int amount)
        {
            Change(itemId, -amount);
        }

        /// <summary>
        /// A market item goes to MarketBilling: unpaid -> cancelled, nothing changes; paid ->
        /// OnMarketPurchase, one unit credited, OnItemPurchased.
        /// </summary>
        public static void BuyItem(string itemId, string payload = "")
        {
            var item = StoreInfo.Find(itemId) as PurchasableVirtualItem;
            // An unknown id is only logged here, while Soomla's BuyItem throws
            // VirtualItemNotFoundException.
            if (item == null)
            {
                Debug.Log("Store: no purchasable item '" + itemId + "'");
                return;
            }
            if (item is LifetimeVG && GetItemBalance(itemId) >= 1)
            {
                Debug.Log("Store: '" + itemId + "' is already owned");
                return;
            }

            switch (item.PurchaseType)
            {
                case PurchaseWithMarket market:
                    Debug.Log("Store: market purchase of '" + market.MarketItem.ProductId + "' asked");
                    // The charge is answered at once, so the events below fire before BuyItem
                    // returns. In Soomla a market purchase is asynchronous and finishes later
                    // through the billing callbacks.
                    if (!MarketBilling.Charge(market.MarketItem.ProductId))
                    {
                        Debug.Log("Store: market purchase of '" + market.MarketItem.ProductId + "' cancelled");
                        return;
                    }
                    Debug.Log("Store: market purchase of '" + market.MarketItem.ProductId + "' paid");
                    StoreEvents.RaiseMarketPurchase(item, payload, new Dictionary<string, string>());
                    GiveItem(itemId, 1);
                    StoreEvents.RaiseItemPurchased(item, payload);
                    break;

                // An item priced in another item is refused here. Soomla instead takes Amount of
                // that other item and then gives this one.
                default:
                    Debug.Log("Store: '" + itemId + "' cannot be bought");
                    break;
            }
        }

        static void Change(string itemId, long delta)
        {
            switch (StoreInfo.Find(itemId))
            {
                case VirtualCurrency currency:
                {
                    int added = SetBalance(itemId, (long)GetItemBalance(itemId) + delta, int.MaxValue);
                    StoreEvents.RaiseCurrencyBalanceChanged(currency, GetItemBalance(itemId), added);
                    break;
                }
                case VirtualCurrencyPack pack:
                    Change(pack.CurrencyItemId, delta * pack.CurrencyAmount);
                    break;
                case VirtualGood good:
                {
                    int added = SetBalance(itemId, (long)GetItemBalance(itemId) + delta, good is LifetimeVG ? 1 : int.MaxValue);
                    StoreEvents.RaiseGoodBalanceChanged(good, GetItemBalance(itemId), added);
                    break;
                }
                // Giving or taking an unknown id is only logged here and changes nothing, while
                // Soomla throws VirtualItemNotFoundException.
                default:
                    Debug.Log("Store: no item '" + itemId + "' to change");
                    break;
            }
        }

        /// <summary>Stores the value kept within 0..max; returns the change actually made.</summary>
        static int SetBalance(string itemId, long value, int max)
        {
            int old = GetItemBalance(itemId);
            int now = (int)Math.Max(0, Math.Min(max, value));
            PlayerPrefs.SetInt(KeyPrefix + itemId, now);
            return now - old;
        }
    }
}
