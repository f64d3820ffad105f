using System.Linq;
using Assets.Main.src.app.model;
using Assets.Main.src.app.utils.graphics;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;
using Xunit;

namespace Tests
{
    public class BonusTest
    {
        [Fact]
        public void TheDailyBonusPaysOnceADayAndAdvancesTheStreak()
        {
            Game.Start();
            Game.Do("wait 5", "click BonusButton", "wait 1", "click CollectButton");
            var state = GameModel.Instance._GameState;
            Assert.Equal(500, state.SoftCurrency);
            Assert.Equal(2, state.DailyBonusIndex);

            Game.Do("click CollectButton", "click CloseButton", "wait 1");
            Assert.Equal(500, state.SoftCurrency);
            Assert.Contains("TimerText  \"23:59:", Game.Do("show"));
        }

        [Fact]
        public void CrossingALevelShowsTheLevelUpAndPaysItsReward()
        {
            Game.Start();
            Game.Do("wait 5");
            PaymentsScript.Instance.AddSoftCurrency(100);
            Game.Do("click PlayButton", "wait 1");
            var state = GameModel.Instance._GameState;
            state.Experience = ProfileScript.Instance.NextLevel.NeedXp - 1;
            var reward = ProfileScript.Instance.NextLevel.RewardCoins;

            Game.Do("click SpinButton", "wait 10");
            Assert.Equal(2, state.CurrentLevel.LevelID);
            Assert.Equal("LevelUpPopup", ScreenHolder.Instance._openedPopups.Last().ScreenId);
            int balance = state.SoftCurrency;
            Game.Do("click ContinueButton", "wait 0.6");
            Assert.Equal(balance + reward, state.SoftCurrency);
            // The reward's coins fly from the popup to the balance, then go back to their pool.
            var coins = UnityEngine.Object.FindObjectsOfType<MoveFromCircle>();
            Assert.NotEmpty(coins);
            var from = coins.Select(c => c.transform.position).ToList();
            Game.Do("wait 0.2");
            Assert.Contains(coins, c => c.transform.position != from[System.Array.IndexOf(coins, c)]);
            Game.Do("wait 5");
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<MoveFromCircle>());
            Assert.Equal(state.CurrentLevel.MaxBet, LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._sazka);
        }
    }
}
