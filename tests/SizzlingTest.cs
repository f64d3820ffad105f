/*
 * Plays the Sizzling machine at level 20 with a bet of 10 and checks each spin against what
 * StatsScript recorded for it. The bet must be charged and experience must rise. The five reels
 * must show a stored win or lose prototype whose multiplier matches the recorded one. The counted
 * win must equal the recorded credits and _totalWin. Shown reads the visible symbols like the
 * Multiplay81 test does, but over five reels and a window up to 330.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.sizzling;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SizzlingTest
    {
        static SizzlingEngine Engine() => LevelScreenView.Instance._currentLevel.GetComponent<SizzlingEngine>();

        // The symbols in the three rows the reels show, reel by reel, bottom row first.
        static List<int> Shown()
        {
            var reels = LevelScreenView.Instance._currentLevel.transform.Find("Reels");
            return Enumerable.Range(1, 5).SelectMany(i => reels.Find("Valec" + i).GetComponentsInChildren<SizzlingValecItemScript>()
                .Select(item => (y: reels.InverseTransformPoint(item.transform.position).y, item._type))
                .Where(x => x.y >= 0 && x.y < 330).OrderBy(x => x.y).Select(x => x._type)).ToList();
        }

        [Fact]
        public void ASpinChargesTheBetLandsTheChosenPrototypeAndCountsItsWin()
        {
            Game.Start();
            Game.Do("wait 5");
            var state = GameModel.Instance._GameState;
            // PlayerLevelList[19], with Experience at its NeedXp and the level recounted, lets
            // PlayButton3 open this machine. CurrentSelectedBet fixes the 10 that the engine's
            // _sazka is asserted to start with.
            state.CurrentLevel = ProfileScript.Instance.PlayerLevelList[19];
            state.Experience = state.CurrentLevel.NeedXp;
            ProfileScript.Instance.RecountLevel();
            state.CurrentSelectedBet = 10;
            PaymentsScript.Instance.AddSoftCurrency(1000);
            Game.Do("click PlayButton3", "wait 1");
            var engine = Engine();
            Assert.Equal(10, engine._sazka);

            // BrainScript gives Sizzling a 40x win on the fifth spin at the latest.
            int spins = 0;
            do
            {
                int balance = state.SoftCurrency, xp = state.Experience;
                Game.Do("click SpinButton");
                Game.WaitUntilCounted(engine);
                spins++;
                Assert.Equal(balance - 10, state.SoftCurrency);
                Assert.True(state.Experience > xp);
                var chosen = StatsScript.Instance.LastGeneratedBetWinStatVO;
                var shown = Shown();
                // Both stored lists are searched because a spin may lose. The float multipliers
                // are compared with Mathf.Approximately rather than exact equality.
                var stored = WinPrototypes.Instance.SizzlingWinPrototypesList.Concat(WinPrototypes.Instance.SizzlingLosePrototypesList);
                Assert.Contains(stored, p => p.SymbolTypes.SequenceEqual(shown) && Mathf.Approximately(p.BetWinMultiplier, chosen.WinMultiplier));
                Assert.Equal(chosen.CreditsWin, engine._vyhra);
                Assert.Equal(engine._totalWin, engine._vyhra);
            } while (engine._vyhra == 0 && spins < 5);
            Assert.True(engine._vyhra > 0);
            // A winning spin leaves the Risk button active.
            Assert.True(engine.ListaBot.RiskButton.gameObject.activeSelf);
        }
    }
}
