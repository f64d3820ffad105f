/*
 * Bridges the Soomla store to the game model and, through signals, to the rest of the game. Awake
 * publishes the instance in the static Instance field. Start subscribes to store events and then
 * initializes the store with PaymentAssets. Store balance changes are copied into GameModel's game
 * state and sent again as signals, and paid and free purchases are recorded in the game state and
 * saved. The lastDispatcher field carries a tag from AddSoftCurrency to the next currency-change
 * signal.
 */
using System;
using System.Collections.Generic;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.payments;
using Assets.Main.src.app.specialOffer;
using Soomla.Store;
using strange.extensions.signal.impl;
using UnityEngine;


public class PaymentsScript : MonoBehaviour
{
    public static PaymentsScript Instance = null;
    /// <summary>
    /// Arguments are the changed currency, its new balance, the amount added, and the tag left by
    /// AddSoftCurrency or null.
    /// </summary>
    public Signal<VirtualCurrency, int, int, string> SignalCurrencyBallanceChanged = new Signal<VirtualCurrency, int, int, string>();
    public Signal<string> SignalGoodBallanceChanged = new Signal<string>();
    /// <summary>
    /// For this signal and the next, the bool is false for market purchases and true for free
    /// grants from BuyItem.
    /// </summary>
    public Signal<string, bool> SignalOnMarkerPurchase = new Signal<string, bool>();
    public Signal<string, bool> SignalOnMarkerPurchaseComplete = new Signal<string, bool>();
    public Signal SignalOnSoomlaStoreInitialized = new Signal();

    public static string COINS_FLY = "coinsFly";

    /// <summary>
    /// Set by AddSoftCurrency and cleared after the next OnCurrencyBalanceChanged dispatch, so a
    /// tag travels with that one signal and is then dropped.
    /// </summary>
    private string lastDispatcher = null;

    private void Awake()
    {
        Instance = this;
    }

    private void OnGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
    {
        // Dispatched before the amountAdded check, so listeners hear about removals as well as
        // additions.
        SignalGoodBallanceChanged.Dispatch(good.ID);

        // Only a rise in the special pack's balance grants; taking a unit away grants nothing.
        if (amountAdded <= 0)
        {
            return;
        }

        // Each special pack that is gained grants one unit of a matching regular pack through
        // GiveItem. For example, gaining soft_currency_pack_special_2_new gives one
        // soft_currency_pack_4_new. Other goods get no grant.
        switch (good.ID)
        {
            case "soft_currency_pack_special_1_new":
            {
                GiveItem("soft_currency_pack_3_new");
            }
                break;
            case "soft_currency_pack_special_2_new":
            {
                GiveItem("soft_currency_pack_4_new");
            }
                break;
            case "soft_currency_pack_special_3_new":
            {
                GiveItem("soft_currency_pack_5_new");
            }
                break;
            case "soft_currency_pack_special_4_new":
            {
                GiveItem("soft_currency_pack_6_new");
            }
                break;
        }
    }

    private void Start()
    {
        StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
        StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
        StoreEvents.OnGoodBalanceChanged += OnGoodBalanceChanged;
        StoreEvents.OnItemPurchased += OnItemPurchased;
        StoreEvents.OnMarketPurchase += OnMarketPurchase;
        // The handlers are subscribed before Initialize, so an initialization event raised during
        // this call is already handled.
        SoomlaStore.Initialize(new PaymentAssets());
    }

    public void ClearProfile()
    {
        Log.Debug("ClearProfile");

        // Each persisted section of GameModel is replaced with a fresh object and then saved. The
        // new game state records the current UTC time as its first start and sets the new-user
        // banner flag.
        GameModel.Instance._GameState = new GameStateVO();
        GameModel.Instance._GameState.ApplicationFirstTimeStart = DateTime.UtcNow;
        GameModel.Instance._GameState.NewUserTagForBanner = true;
        GameModel.Instance._TimeManagerState = new TimeManagerVO();
        GameModel.Instance._SpecialOfferState = new SpecialOfferStorageVO();
        GameModel.Instance._SessionInfoModel = new SessionInfoModel();
        GameModel.Instance._CheckUpdateState = new CheckUpdateVO();
        GameModel.Instance.Save();
        GameModel.Instance.SaveTimeManazer();
        GameModel.Instance.SaveSpecialOffer();
        GameModel.Instance.SaveCheckUpdate();

        // Takes one unit of each good, so a good with a balance of 3 is left at 2.
        foreach (var good in StoreInfo.Goods)
        {
            StoreInventory.TakeItem(good.ItemId, 1);
        }

        // Each currency is taken by its full balance, which brings it to zero. ClearCurrency
        // repeats this block on its own.
        StoreInventory.TakeItem("soft_currency", StoreInventory.GetItemBalance("soft_currency"));
        StoreInventory.TakeItem("action_games", StoreInventory.GetItemBalance("action_games"));
        StoreInventory.TakeItem("super_games", StoreInventory.GetItemBalance("super_games"));
        StoreInventory.TakeItem("hyper_games", StoreInventory.GetItemBalance("hyper_games"));
        StoreInventory.TakeItem("mega_games", StoreInventory.GetItemBalance("mega_games"));
        StoreInventory.TakeItem("lucky_spins", StoreInventory.GetItemBalance("lucky_spins"));

        ProfileScript.Instance.RecountLevel();
        BrainScript.Instance.ClearMe();

        // Deletes every PlayerPrefs key, after all the saves and resets above have run.
        PlayerPrefs.DeleteAll();
    }

    public void ClearCurrency()
    {
        StoreInventory.TakeItem("soft_currency", StoreInventory.GetItemBalance("soft_currency"));
        StoreInventory.TakeItem("action_games", StoreInventory.GetItemBalance("action_games"));
        StoreInventory.TakeItem("super_games", StoreInventory.GetItemBalance("super_games"));
        StoreInventory.TakeItem("hyper_games", StoreInventory.GetItemBalance("hyper_games"));
        StoreInventory.TakeItem("mega_games", StoreInventory.GetItemBalance("mega_games"));
        StoreInventory.TakeItem("lucky_spins", StoreInventory.GetItemBalance("lucky_spins"));
    }

    private void OnSoomlaStoreInitialized()
    {
        // Copies the loaded store balances into the model before dispatching, so listeners of the
        // initialization signal read current values.
        GameModel.Instance._SessionInfoModel.SetCurrencyBalance(StoreInventory.GetItemBalance("soft_currency"));
        GameModel.Instance._GameState.SoftCurrency = StoreInventory.GetItemBalance("soft_currency");
        GameModel.Instance._GameState.ActionGames = StoreInventory.GetItemBalance("action_games");
        GameModel.Instance._GameState.SuperGames = StoreInventory.GetItemBalance("super_games");
        GameModel.Instance._GameState.HyperGames = StoreInventory.GetItemBalance("hyper_games");
        GameModel.Instance._GameState.MegaGames = StoreInventory.GetItemBalance("mega_games");
        GameModel.Instance._GameState.LuckySpins = StoreInventory.GetItemBalance("lucky_spins");

        SignalOnSoomlaStoreInitialized.Dispatch();
    }

    private void OnMarketPurchase(PurchasableVirtualItem item, string payload, Dictionary<string, string> extra)
    {
        // The purchase is recorded twice: once as a bare id, and once as a record holding the base
        // price from PaymentAssets, the UTC time and the session counter. The model is saved
        // before the signals are sent.
        GameModel.Instance._GameState.ProductOwnedIdList.Add(item.ID);
        GameModel.Instance._GameState.ProductOwnedIdListAdvanced.Add(new BoughtProductVO(item.ID,
            PaymentAssets.GetBasePrice(item.ID), DateTime.UtcNow, GameModel.Instance._GameState.SessionCounter));
        GameModel.Instance.Save();
        SignalOnMarkerPurchase.Dispatch(item.ID, false);
        SignalOnMarkerPurchaseComplete.Dispatch(item.ID, false);

        var orderId = "orderID/empty";
        if (extra.ContainsKey("orderId"))
        {
            orderId = extra["orderId"];
        }

        var price = ((PurchaseWithMarket) item.PurchaseType).MarketItem.Price;
    }

    private void OnItemPurchased(PurchasableVirtualItem pvi, string s)
    {
    }

    public int GetCreditsPackValueById(string itemId)
    {
        // Looks the pack up twice. A product id that is not a currency pack returns 0.
        if (GetVirtualCurrencyPackByProductId(itemId) != null)
        {
            return GetVirtualCurrencyPackByProductId(itemId).CurrencyAmount;
        }

        return 0;
    }

    public void AddSoftCurrency(int value, string dispatcher = null)
    {
        // Stored before the grant so the currency-change handler can send it with the resulting
        // signal.
        lastDispatcher = dispatcher;

        StoreInventory.GiveItem("soft_currency", value);
    }

    public void AddActionGames(int value)
    {
        StoreInventory.GiveItem("action_games", value);
    }

    public void AddSuperGames(int value)
    {
        StoreInventory.GiveItem("super_games", value);
    }

    public void AddHyperGames(int value)
    {
        StoreInventory.GiveItem("hyper_games", value);
    }

    public void AddMegaGames(int value)
    {
        StoreInventory.GiveItem("mega_games", value);
    }

    public void AddLuckSpins(int value)
    {
        StoreInventory.GiveItem("lucky_spins", value);
    }

    public void SetActionGames(int value)
    {
        // Gives the difference between the target and the current balance, so a target of 5 on a
        // balance of 8 passes -3. The other Set methods work the same way.
        StoreInventory.GiveItem("action_games", value - StoreInventory.GetItemBalance("action_games"));
    }

    public void SetSuperGames(int value)
    {
        StoreInventory.GiveItem("super_games", value - StoreInventory.GetItemBalance("super_games"));
    }

    public void SetHyperGames(int value)
    {
        StoreInventory.GiveItem("hyper_games", value - StoreInventory.GetItemBalance("hyper_games"));
    }

    public void SetMegaGames(int value)
    {
        StoreInventory.GiveItem("mega_games", value - StoreInventory.GetItemBalance("mega_games"));
    }

    public void BuyItem(string itemId, bool freeBuy = false)
    {
        // A free buy skips the store: it records the id in FreeProductOwnedIdList, saves, and
        // sends both purchase signals with true. The paid path sends no signal here;
        // OnMarketPurchase sends them for market purchases.
        if (freeBuy == false)
        {
            StoreInventory.BuyItem(itemId);
        }
        else
        {
            GameModel.Instance._GameState.FreeProductOwnedIdList.Add(itemId);
            GameModel.Instance.Save();
            SignalOnMarkerPurchase.Dispatch(itemId, true);
            SignalOnMarkerPurchaseComplete.Dispatch(itemId, true);
        }
    }

    public void GiveItem(string itemId)
    {
        StoreInventory.GiveItem(itemId, 1);
    }

    void OnCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
    {
        // All six balances are refreshed whichever currency changed.
        GameModel.Instance._SessionInfoModel.SetCurrencyBalance(StoreInventory.GetItemBalance("soft_currency"));
        GameModel.Instance._GameState.SoftCurrency = StoreInventory.GetItemBalance("soft_currency");
        GameModel.Instance._GameState.ActionGames = StoreInventory.GetItemBalance("action_games");
        GameModel.Instance._GameState.SuperGames = StoreInventory.GetItemBalance("super_games");
        GameModel.Instance._GameState.HyperGames = StoreInventory.GetItemBalance("hyper_games");
        GameModel.Instance._GameState.MegaGames = StoreInventory.GetItemBalance("mega_games");
        GameModel.Instance._GameState.LuckySpins = StoreInventory.GetItemBalance("lucky_spins");

        SignalCurrencyBallanceChanged.Dispatch(virtualCurrency, balance, amountAdded, lastDispatcher);
        // Cleared after dispatch so a later, unrelated change does not reuse the tag.
        lastDispatcher = null;
    }

    public VirtualGood GetVirtualGoodByProductId(string id)
    {
        // Linear scan that returns the first good with a matching ItemId, or null if none matches.
        foreach (var good in StoreInfo.Goods)
        {
            if (good.ItemId == id)
            {
                return good;
            }
        }

        return null;
    }

    public VirtualCurrencyPack GetVirtualCurrencyPackByProductId(string id)
    {
        foreach (var virtualCurrencyPack in StoreInfo.CurrencyPacks)
        {
            if (virtualCurrencyPack.ItemId == id)
            {
                return virtualCurrencyPack;
            }
        }

        return null;
    }

    public bool IsItemOwned(string id)
    {
        // A balance of 1 or more counts as owned.
        return StoreInventory.GetItemBalance(id) >= 1;
    }

    public int GetVirtualGoodPrice(string id)
    {
        foreach (var good in StoreInfo.Goods)
        {
            if (good.ItemId == id)
            {
                // Reads Amount from the purchase type of the good's PurchaseType.AssociatedItem.
                // That purchase type must be a PurchaseWithVirtualItem, or the cast throws
                // InvalidCastException. An id that matches no good returns -1.
                return ((PurchaseWithVirtualItem) good.PurchaseType.AssociatedItem.PurchaseType).Amount;
            }
        }

        return -1;
    }
}
