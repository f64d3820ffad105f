using System.Linq;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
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

            Game.Log.Clear();
            Game.Do("click CloseButton", "wait 1", "click CreditsButton", "wait 1");
            Assert.DoesNotContain(Game.Log, l => l.StartsWith("[sound] sfx"));

            Game.Start(dataDir: dir);
            Game.Do("wait 5", "click MenuButton", "wait 1");
            Assert.False(GameModel.Instance._GameState.IsSoundEnabled);
            Assert.DoesNotContain(Game.Log, l => l.StartsWith("[sound]"));
            Game.Do("click SoundButton", "click InsertCodeButton", "wait 1");
            Assert.Contains("[sound] sfx ButtonClick", Game.Log);
            Assert.Equal("CouponPopup", Game.TopPopup());
            Game.Do("back", "wait 1");
            Assert.Equal("OptionsPopup", Game.TopPopup());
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
