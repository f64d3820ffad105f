/*
 * Runs the game from Game.Start through Game.Do scripts of waits, clicks on named objects and
 * screen dumps, then checks GameModel.Instance._GameState. The bonus wheel is read through its
 * private _currentIndex, and the remainder of that index divided by 12 gives the field that
 * decides what a spin pays.
 */
using System.Linq;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.app.screens.actionGames;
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
            // The first collect pays 500 credits and moves DailyBonusIndex on to 2.
            Assert.Equal(2, state.DailyBonusIndex);

            Game.Do("click CollectButton", "click CloseButton", "wait 1");
            // A second collect on the same day pays nothing, and the shown timer counts down from
            // 23:59.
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
            // Setting experience one short of NeedXp means any experience the spin grants lifts
            // the player to level 2, and the reward is read before the level changes NextLevel.
            state.Experience = ProfileScript.Instance.NextLevel.NeedXp - 1;
            var reward = ProfileScript.Instance.NextLevel.RewardCoins;

            Game.Do("click SpinButton", "wait 10");
            Assert.Equal(2, state.CurrentLevel.LevelID);
            Assert.Equal("LevelUpPopup", ScreenHolder.Instance._openedPopups.Last().ScreenId);
            // The balance is taken once the popup is up, so only what ContinueButton pays is
            // measured.
            int balance = state.SoftCurrency;
            Game.Do("click ContinueButton", "wait 0.6");
            Assert.Equal(balance + reward, state.SoftCurrency);
            Assert.Equal(state.CurrentLevel.MaxBet, LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._sazka);
        }

        [Fact]
        public void ABonusGamesSpinPaysItsFieldAndCollectPaysTheGamesLeft()
        {
            Game.Start();
            Game.Do("wait 5");
            PaymentsScript.Instance.AddSoftCurrency(1000);
            PaymentsScript.Instance.AddActionGames(10);
            Game.Do("click PlayButton", "wait 1", "click SpinButton", "wait 10");
            Assert.Equal("ActionGamesPopup", Game.TopPopup());
            var state = GameModel.Instance._GameState;
            var wheel = ScreenHolder.Instance._openedPopups.Last().Screen.GetComponent<ActionGamesPopupView>();
            bool paid = false;
            // Spins up to eight times and stops at the first spin that lands on a paying field.
            for (int i = 0; i < 8 && !paid; i++)
            {
                int games = state.ActionGames, credit = state.SoftCurrency;
                Game.Do("click Panel/SpinButton", "wait 8");
                // Field 0 gives six more games, 2, 6 and 10 nothing, the others a game's 300 credits.
                int field = Game.Private<int>(wheel, "_currentIndex") % 12;
                paid = field is not (0 or 2 or 6 or 10);
                // Each spin uses one game, so 10 games that land on field 0 leave 10 - 1 + 6 = 15.
                Assert.Equal(games - 1 + (field == 0 ? 6 : 0), state.ActionGames);
                Assert.Equal(credit + (paid ? 300 : 0), state.SoftCurrency);
            }
            Assert.True(paid);

            int left = state.ActionGames, before = state.SoftCurrency;
            Game.Do("click CollectButton", "wait 5");
            Assert.Null(Game.TopPopup());
            Assert.Equal(0, state.ActionGames);
            // Collect turns every remaining game into 300 credits, so 4 games left add 1,200.
            Assert.Equal(before + left * 300, state.SoftCurrency);
        }
    }
}
