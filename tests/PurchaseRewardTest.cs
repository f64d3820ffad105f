/*
 * Buys a credit pack twice from the shop. Unpaid, the purchase leaves credits at 0 and the shop on
 * top. After MarketBilling.PayNextPurchase, it credits 50,000 and opens the reward popup.
 */
using System.Linq;
using Assets.Main.src.app.model;
using Soomla.Store;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PurchaseRewardTest
    {

        [Fact]
        public void AnUnpaidPurchaseCreditsNothingAPaidOneCreditsThePackAndShowsTheReward()
        {
            Game.Start();
            Game.Do("wait 5", "click BuyCreditsButton", "wait 1", "click BuyButton", "wait 1");
            var state = GameModel.Instance._GameState;
            Assert.Equal(0, state.SoftCurrency);
            Assert.Equal("ShopPopup", Game.TopPopup());

            MarketBilling.PayNextPurchase();
            Game.Do("click BuyButton", "wait 1");
            Assert.Equal(50000, state.SoftCurrency);
            Assert.Equal("PurchaseRewardPopup", Game.TopPopup());
            Assert.Contains("ClaimButton  [button (off)]", Game.Do("show"));

            // The Claim button starts off. After two seconds the reward text shows the pack's
            // amount with a thousands separator, and claiming closes every popup.
            Game.Do("wait 2");
            var reward = ScreenHolder.Instance._openedPopups.Last().Screen.transform.Find("Panel/CreditsPanel/RewardCreditsText");
            Assert.Equal("$50,000", reward.GetComponent<Text>().text);
            Game.Do("click ClaimButton", "wait 1");
            Assert.Empty(ScreenHolder.Instance._openedPopups);
        }
    }
}
