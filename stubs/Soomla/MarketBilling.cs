// Stand-in for the Soomla Unity store: the billing side of a market purchase. There is no market
// here: every purchase is answered unpaid (cancelled, nothing credited) unless a test has called
// PayNextPurchase(), which makes exactly the next market purchase paid. The game and the player
// never call it.
namespace Soomla.Store
{
    public static class MarketBilling
    {
        static bool s_payNext;

        /// <summary>For tests only: the next market purchase is paid (once).</summary>
        public static void PayNextPurchase()
        {
            s_payNext = true;
        }

        /// <summary>Asks the market to charge for productId; true when paid.</summary>
        internal static bool Charge(string productId)
        {
            var paid = s_payNext;
            s_payNext = false;
            return paid;
        }
    }
}
