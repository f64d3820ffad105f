/*
 * Opens the paytable from a level's options menu and checks that it shows Multiplay81's payouts at
 * the current bet. Backing out must then return to the level, which is still loaded.
 */
using System.Linq;
using Assets.Main.src.app.screen.levelScreen;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PaytableTest
    {
        [Fact]
        public void OptionsInALevelShowTheMachinesPaytableAtTheCurrentBet()
        {
            Game.Start();
            Game.Do("wait 5", "click PlayButton", "wait 1", "click MenuButton", "wait 1", "click PaytableButton", "wait 1");
            var popup = ScreenHolder.Instance._openedPopups.Single();
            Assert.Equal("PayTablePopup", popup.ScreenId);
            var table = popup.Screen.transform.Find("Panel/PayTableMultiplay81(Clone)");
            // The rows are found by path under the cloned paytable, and their texts must match
            // exactly, including the dollar sign.
            Assert.Equal("$50", table.Find("Sedma1/CoinsText").GetComponent<Text>().text);
            Assert.Equal("$100", table.Find("Sedma2/CoinsText").GetComponent<Text>().text);

            Game.Do("back", "wait 1");
            Assert.Empty(ScreenHolder.Instance._openedPopups);
            Assert.Equal("LevelScreen", ScreenHolder.Instance._currentScreenItem.ScreenId);
            Assert.NotNull(LevelScreenView.Instance._currentLevel);
        }
    }
}
