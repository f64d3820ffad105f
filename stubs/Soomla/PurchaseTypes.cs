// Stand-in for the Soomla Unity store: how an item is paid for - through the market (a product id
// and a base price; billing is MarketBilling's) or with an amount of another item (only read here).
namespace Soomla.Store
{
    public abstract class PurchaseType
    {
        /// <summary>The item this way of paying belongs to; set when that item is made.</summary>
        public PurchasableVirtualItem AssociatedItem { get; internal set; }
        /// <summary>The market product, for an item paid for in the market.</summary>
        public MarketItem MarketItem { get; protected set; }
    }

    /// <summary>Paid for with real money in the market; asks MarketBilling.</summary>
    public class PurchaseWithMarket : PurchaseType
    {
        public PurchaseWithMarket(string productId, double price)
        {
            MarketItem = new MarketItem(productId, price);
        }
    }

    /// <summary>Paid for with Amount of another item; no item of the game is sold so.</summary>
    public class PurchaseWithVirtualItem : PurchaseType
    {
        public int Amount { get; }
    }

    /// <summary>
    /// A market product: its id and base price. There is no market here to fetch a localized
    /// price, so MarketPriceAndCurrency stays null and callers fall back to Price.
    /// </summary>
    public class MarketItem
    {
        public readonly string ProductId;
        public readonly double Price;
        public string MarketPriceAndCurrency;

        public MarketItem(string productId, double price)
        {
            ProductId = productId;
            Price = price;
        }
    }
}
