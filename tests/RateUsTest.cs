/*
 * Checks that once five minutes of play have passed, collecting a bonus-game result opens the
 * rate-us popup. Closing it records one showing and no rating, and leaves RateUsController not
 * ready.
 */
using System.Linq;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Xunit;

namespace Tests
{
    public class RateUsTest
    {

        [Fact]
        public void AfterFiveMinutesBonusGamesEndInRateUsAndCloseCountsANo()
        {
            Game.Start();
            Game.Do("wait 5");
            PaymentsScript.Instance.AddSoftCurrency(1000);
            PaymentsScript.Instance.AddActionGames(1);
            // The 300-second wait on the level lets the five minutes pass before the spin that
            // starts the bonus game.
            Game.Do("click PlayButton", "wait 300", "click SpinButton", "wait 10");
            Assert.Equal("ActionGamesPopup", Game.TopPopup());

            Game.Do("click CollectButton", "wait 5");
            Assert.Equal("RateUsPopup", Game.TopPopup());
            Game.Do("click CloseButton", "wait 1");
            Assert.Null(Game.TopPopup());
            Assert.Equal(1, GameModel.Instance._GameState.RateUsDialogShowCount);
            Assert.False(GameModel.Instance._GameState.RateUsDialogRated);
            Assert.False(RateUsController.Instance.IsReady());
        }
    }
}
