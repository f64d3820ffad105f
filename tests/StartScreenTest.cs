/*
 * Covers the start screen: a locked machine's level prompt, option toggles that survive a restart
 * and govern sound, the menu scroller moving only across, a popup closed over a big win, and the
 * exit prompt. Tests that restart keep the data directory returned by the first Game.Start and
 * pass it back in, so the saved state is loaded again.
 */
using System.Linq;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.app.screens.startScreen;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StartScreenTest
    {

        [Fact]
        public void LockedMachineAsksForItsLevelAndAnUnlockedOneOpensItsLevel()
        {
            Game.Start();
            Game.Do("wait 5", "click PlayButton4", "wait 1");
            Assert.Equal("NeedLevelPopup", Game.TopPopup());
            // PlayButton4's machine asks for level 30. Single fails unless the popup holds exactly
            // one Text.
            Assert.Equal("Level 30", ScreenHolder.Instance._openedPopups.Last().Screen.GetComponentsInChildren<Text>().Single().text);

            Game.Do("back", "wait 1", "click PlayButton", "wait 1");
            Assert.Null(Game.TopPopup());
            Assert.Equal("LevelScreen", ScreenHolder.Instance._currentScreenItem.ScreenId);
            Assert.Equal("Levels/Multiplay81", LevelScreenView.Instance._currentLevelID);
        }

        [Fact]
        public void OptionsTogglesAreSavedAndReachTheSoundManager()
        {
            var dir = Game.Start();
            Game.Do("wait 5", "click MenuButton", "wait 1", "click SoundButton", "click MusicButton", "click NotifButton");
            var state = GameModel.Instance._GameState;
            Assert.False(state.IsSoundEnabled);
            Assert.False(state.IsMusicEnabled);
            Assert.False(state.IsNotificationsEnabled);

            // The log is cleared first, so only clicks made after sound was turned off are
            // searched for sfx lines.
            Game.Log.Clear();
            Game.Do("click CloseButton", "wait 1", "click CreditsButton", "wait 1");
            Assert.DoesNotContain(Game.Log, l => l.StartsWith("[sound] sfx"));

            Game.Start(dataDir: dir);
            Game.Do("wait 5", "click MenuButton", "wait 1");
            // Sound was saved as off, so the restart logs no [sound] line at all. Turning sound
            // back on makes the very next click log its ButtonClick sfx.
            Assert.False(GameModel.Instance._GameState.IsSoundEnabled);
            Assert.DoesNotContain(Game.Log, l => l.StartsWith("[sound]"));
            Game.Do("click SoundButton", "click InsertCodeButton", "wait 1");
            Assert.Contains("[sound] sfx ButtonClick", Game.Log);
            Assert.Equal("CouponPopup", Game.TopPopup());
            Game.Do("back", "wait 1");
            Assert.Equal("OptionsPopup", Game.TopPopup());
        }

        [Fact]
        public void SelectingASectionLevelMovesTheMapAcrossOnly()
        {
            Game.Start();
            Game.Do("wait 5");
            var scroller = ScreenHolder.Instance._currentScreenItem.Screen.GetComponent<StartScreenView>().mainMenuScrollerScript;
            // The panel starts at (0, 40) and item 1 sits at (900, 120). Selecting level 10 moves
            // the panel to x = -900, bringing that item to x = 0, while y stays 40 and ignores the
            // item's 120.
            scroller.panel.anchoredPosition = new Vector2(0, 40);
            scroller.menuItems[1].transform.localPosition = new Vector3(900, 120, 0);
            scroller.SelectLevel(10);
            Assert.Equal(-900, scroller.panel.anchoredPosition.x);
            Assert.Equal(40, scroller.panel.anchoredPosition.y);
        }

        [Fact]
        public void ClosingAPopupOpenedOverABigWinShowsTheLevelUnderTheBigWinAgain()
        {
            Game.Start();
            Game.Do("wait 5");
            PaymentsScript.Instance.AddSoftCurrency(1000);
            Game.Do("click PlayButton", "wait 1");
            // NoCashPopup is shown over BigWinPopup. Backing out of it must leave BigWinPopup on
            // top and the level screen active.
            ScreenHolder.Instance.ShowScreen("BigWinPopup");
            ScreenHolder.Instance.ShowScreen("NoCashPopup");
            Game.Do("wait 0.5", "back");
            Assert.Equal("BigWinPopup", Game.TopPopup());
            Assert.True(ScreenHolder.Instance._currentScreenItem.Screen.activeSelf);
        }

        [Fact]
        public void BackOnTheStartScreenAsksToExitAndYesQuits()
        {
            Game.Start();
            Game.Do("wait 5", "back", "wait 1");
            Assert.Equal("ExitGamePopup", Game.TopPopup());
            Game.Do("click NoButton", "wait 1");
            Assert.Null(Game.TopPopup());
            Game.Do("back", "wait 1", "click YesButton");
            Assert.True(Engine.QuitRequested);
        }
    }
}
