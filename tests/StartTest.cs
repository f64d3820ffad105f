/*
 * Checks a first start and a restart on the same data. The first session opens StartScreen at
 * level 1 with seven machines, only the first unlocked. The restart counts session 2 and shows the
 * 1,234 credits added before it. The second test adds a disabler flagged for Android and iOS and
 * expects its object to stay active on this host.
 */
using System.Linq;
using Assets.DorlaVia.Utils;
using Assets.Main.src.app.model;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTest
    {
        [Fact]
        public void NewPlayerGetsTheStartScreenAndAReturningOneHisSavedState()
        {
            var dir = Game.Start();
            Game.Do("wait 5");

            Assert.Equal("StartScreen", ScreenHolder.Instance._currentScreenItem.ScreenId);
            var state = GameModel.Instance._GameState;
            Assert.Equal(1, state.SessionCounter);
            Assert.Equal(1, state.CurrentLevel.LevelID);
            var machines = Object.FindObjectOfType<MainMenuScroller>().menuItems.Select(m => m.GetComponent<MainMenuItem>()).ToList();
            Assert.Equal(7, machines.Count);
            Assert.Equal("unlocked", machines[0].view.sprite.name);
            // Machines are told apart by the name of their view sprite, unlocked or locked.
            Assert.All(machines.Skip(1), m => Assert.Equal("locked", m.view.sprite.name));

            PaymentsScript.Instance.AddSoftCurrency(1234);
            Game.Start(dataDir: dir);
            Game.Do("wait 5");

            state = GameModel.Instance._GameState;
            Assert.Equal(2, state.SessionCounter);
            Assert.Equal(1234, state.SoftCurrency);
            Assert.Equal(1, state.CurrentLevel.LevelID);
            // The restarted screen shows the balance with a thousands separator.
            Assert.Contains("SoftCurrencyText  \"1,234\"", Host.Show());
        }

        [Fact]
        public void AnObjectOffOnlyOnAndroidOrIosStaysOnHere()
        {
            Game.Start();
            var go = new GameObject("Panel");
            var disabler = go.AddComponent<PlatformObjectDisabler>();
            disabler.DisableInAndroid = disabler.DisableInIos = true;
            Game.Do("wait 1");
            Assert.True(go.activeSelf);
        }
    }
}
