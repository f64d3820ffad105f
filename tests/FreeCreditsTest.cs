using System.Linq;
using Assets.Main.src.app.model;
using Xunit;

namespace Tests
{
    public class FreeCreditsTest
    {

        [Fact]
        public void OfflineTheChestsAskForTheInternetAndPayNothing()
        {
            Game.Start();
            Game.Do("wait 5", "click FreeCreditsButton", "wait 1");
            Assert.Equal(new[] { "AdsMetaGamePopup", "NoInternetPopup" }, ScreenHolder.Instance._openedPopups.Select(p => p.ScreenId));

            Game.Do("click OkButton", "wait 1");
            Assert.Equal("AdsMetaGamePopup", Game.TopPopup());
            var panel = ScreenHolder.Instance._openedPopups.Last().Screen.transform.Find("Panel");
            Assert.True(panel.Find("Truhla1/CollectButton").gameObject.activeSelf);
            Assert.False(panel.Find("Truhla2/CollectButton").gameObject.activeSelf);
            Game.Do("click Truhla1/CollectButton", "wait 1");
            Assert.Equal("NoInternetPopup", Game.TopPopup());

            Game.Do("back", "wait 1", "click CloseButton", "wait 1");
            Assert.Empty(ScreenHolder.Instance._openedPopups);
            Assert.Equal(0, GameModel.Instance._GameState.AdsMetagameIndex);
            Assert.Equal(0, GameModel.Instance._GameState.SoftCurrency);
        }
    }
}
