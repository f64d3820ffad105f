/*
 * Plays one Multiplay81 spin and collects any win. Leaving the level must log exactly one play-end
 * stats event for that level, ending in the net credit change, plus the start-credit event for the
 * 1000-5000 range.
 */
using System.Linq;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;
using Xunit;

namespace Tests
{
    public class StatsTest
    {
        [Fact]
        public void LeavingASlotLogsItsPlayOnce()
        {
            Game.Start();
            Game.Do("wait 5");
            PaymentsScript.Instance.AddSoftCurrency(1000);
            Game.Do("click PlayButton", "wait 1", "click SpinButton", "wait 10", "click ContinueButton", "wait 1");
            // A pending win is collected by the next spin click, so change reflects the final
            // balance: a 10 bet that wins 5 leaves 995 and logs -5.
            if (LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._vyhra > 0) Game.Do("click SpinButton", "wait 3");
            int change = GameModel.Instance._GameState.SoftCurrency - 1000;
            Game.Log.Clear();
            Game.Do("click BackButton", "wait 1");

            var stats = Game.Log.Where(l => l.StartsWith("[event] SLOT - play end stats")).ToList();
            Assert.Single(stats);
            Assert.Contains("\"Level\": \"Levels/Multiplay81\"", stats[0]);
            Assert.EndsWith("| " + change, stats[0]);
            Assert.Contains(Game.Log, l => l.StartsWith("[event] SLOT - play end startCredit | 1000-5000"));
        }
    }
}
