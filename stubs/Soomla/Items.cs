// Stand-in for the Soomla Unity store: the catalogue's item types (currencies, currency packs,
// goods, categories) as the game's PaymentAssets builds them. Written from the game's callers only.
namespace Soomla.Store
{
    /// <summary>Any store item, known by its item id (ItemId; ID is the same string).</summary>
    public abstract class VirtualItem
    {
        public readonly string Name;
        public readonly string Description;
        public readonly string ItemId;

        public string ID => ItemId;

        protected VirtualItem(string name, string description, string itemId)
        {
            Name = name;
            Description = description;
            ItemId = itemId;
        }
    }

    /// <summary>A currency: only has a balance.</summary>
    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId)
            : base(name, description, itemId)
        {
        }
    }

    /// <summary>An item that is bought in a given way (market or another item).</summary>
    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public readonly PurchaseType PurchaseType;

        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
            if (purchaseType != null)
                purchaseType.AssociatedItem = this;
        }
    }

    /// <summary>A pack: giving one unit gives CurrencyAmount of its currency.</summary>
    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public readonly int CurrencyAmount;
        internal readonly string CurrencyItemId;

        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount,
            string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }
    }

    /// <summary>A good: has its own balance.</summary>
    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    /// <summary>A good owned at most once: its balance is 0 or 1.</summary>
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    /// <summary>A grouping of goods; the game registers none.</summary>
    public class VirtualCategory
    {
    }
}
