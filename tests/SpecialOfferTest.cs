/*
 * Closing the shop for the first time opens the first-time deal. Its 24-hour timer must show on
 * the popup and on the start screen's SpecialOffer button, which reopens the deal. A free offer
 * created next credits 2000 when claimed, shows the reward popup and leaves no offer running.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.app.specialOffer;
using Xunit;

namespace Tests
{
    public class SpecialOfferTest
    {
        [Fact]
        public void ClosingTheShopOpensTheFirstTimeDealAndAFreeOffersClaimCreditsItsCoins()
        {
            Game.Start();
            Game.Do("wait 6", "click BuyCreditsButton", "wait 1", "click CloseButton", "wait 1");
            Assert.Equal("OfferFirstTimeDealPopUp", Game.TopPopup());
            // The timer may already have ticked a few seconds, so 23:59:5 followed by any digit is
            // accepted next to 24:00:00.
            Assert.Matches("TimerText  \"(24:00:00|23:59:5.)\"", Game.Do("show"));
            Game.Do("click CloseButton", "wait 1");
            Assert.Null(Game.TopPopup());
            Assert.Matches("SpecialOffer  \\[button\\]\\s+TimerTextButton  \"(24:00:00|23:59:5.)\"", Game.Do("show"));
            Game.Do("click SpecialOffer", "wait 1");
            Assert.Equal("OfferFirstTimeDealPopUp", Game.TopPopup());
            Game.Do("click CloseButton", "wait 1");

            // The schedule's next offer, a free one: its claim credits its coins.
            SpecialOfferManager.Instance.CreateOffer("OFFER_FREE_1");
            // Credits are read before the claim, so the 2000 is checked as a difference.
            int coins = GameModel.Instance._GameState.SoftCurrency;
            Game.Do("click SpecialOffer", "wait 1");
            Assert.Equal("Offer1Free", Game.TopPopup());
            Game.Do("click BuyButtonVariantClaim", "wait 1");
            Assert.Equal(coins + 2000, GameModel.Instance._GameState.SoftCurrency);
            Assert.Equal("PurchaseRewardPopup", Game.TopPopup());
            Assert.False(SpecialOfferManager.Instance.IsRunning());
        }
    }
}
