/*
 * Plays machine 4 at its lowest bet and checks every spin against the stored prototypes until a
 * chip chance opens the wheel, then checks what the wheel adds; a second test taps during a spin
 * to stop the reels early. OpenMachine4 sets up credit, level and bet for both tests, and Shown
 * reads the symbols back from the reel transforms, so each check compares what is drawn with what
 * the stats recorded. All steps run through Game.Do commands, so the waits decide when the
 * engine's fields are read.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.chipRunner;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ChipRunnerTest
    {
        /// <summary>
        /// Reads the engine of whichever level is loaded, so it is valid only after a machine has
        /// been opened.
        /// </summary>
        static ILevelEngine Engine() => LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>();

        // The symbols in the three rows the reels show, reel by reel, bottom row first.
        static List<int> Shown()
        {
            // Each item's position is taken in the Reels transform's local space, so only items
            // with local y in [0, 318) count as visible. Sorting them upward gives three per reel
            // and nine in all, and indices 1, 4 and 7 are the middle rows of reels 1 to 3.
            var reels = LevelScreenView.Instance._currentLevel.transform.Find("Reels");
            return Enumerable.Range(1, 3).SelectMany(i => reels.Find("Valec" + i).GetComponentsInChildren<ChipRunnerValecItemScript>()
                .Select(item => (y: reels.InverseTransformPoint(item.transform.position).y, item._type))
                .Where(x => x.y >= 0 && x.y < 318).OrderBy(x => x.y).Select(x => x._type)).ToList();
        }

        // Machine 4 at its lowest bet, with credit to play.
        static ILevelEngine OpenMachine4()
        {
            Game.Start();
            Game.Do("wait 5");
            // Ten thousand credits cover the few bets of 10 this test places, so the balance check
            // on each spin never meets an empty balance.
            PaymentsScript.Instance.AddSoftCurrency(10000);
            // The level is set before the lobby's PlayButton4 is clicked.
            GameModel.Instance._GameState.CurrentLevel = ProfileScript.Instance.PlayerLevelList[29];
            Game.Do("click PlayButton4", "wait 1");
            var engine = Engine();
            // Up to 30 taps lower the bet until _sazka is 10 or less; the caller then requires
            // exactly 10.
            for (int i = 0; i < 30 && engine._sazka > 10; i++) Game.Do("click SazkaMinusButton");
            return engine;
        }

        [Fact]
        public void SpinsPayTheChosenPrototypeAndAChipChanceOpensTheWheel()
        {
            var engine = OpenMachine4();
            var state = GameModel.Instance._GameState;
            int bet = engine._sazka;
            Assert.Equal(10, bet);

            // Passing true finds the feature even while it is inactive; its activeSelf turning on
            // is how the loop sees the chip chance.
            var feature = LevelScreenView.Instance._currentLevel.GetComponentInChildren<ChipRunnerFeatureGame>(true);
            int spins = 0;
            while (true)
            {
                int balance = state.SoftCurrency;
                // Twelve seconds lets the spin settle before the balance, stats and reels are
                // read.
                Game.Do("click SpinButton", "wait 12");
                spins++;
                Assert.Equal(balance - bet, state.SoftCurrency);
                var chosen = StatsScript.Instance.LastGeneratedBetWinStatVO;
                var shown = Shown();
                var stored = WinPrototypes.Instance.ChipRunnerWinPrototypesList.Concat(WinPrototypes.Instance.ChipRunnerLosePrototypesList);
                // The nine drawn symbols must equal a stored win or lose prototype whose
                // multiplier matches the last generated bet; Mathf.Approximately allows for float
                // rounding.
                Assert.Contains(stored, p => p.SymbolTypes.SequenceEqual(shown) && Mathf.Approximately(p.BetWinMultiplier, chosen.WinMultiplier));
                if (feature.gameObject.activeSelf) break;
                // The win is the bet times the multiplier cast to int, which truncates: a bet of
                // 10 at 1.5 gives 15.
                Assert.Equal((int)(bet * chosen.WinMultiplier), engine._vyhra);
                Assert.True(spins < 5, "no chip chance on the fifth spin");

                // A nonzero win must be collected before the next paid spin, so a tap collects it;
                // that tap may open the bonus games popup, which needs its own Collect.
                if (engine._vyhra == 0) continue;
                Game.Do("click SpinButton", "wait 3");
                if (Game.TopPopup() == "ActionGamesPopup") Game.Do("click CollectButton", "wait 5");
                Assert.Equal(0, engine._vyhra);
            }

            // Three chips on the middle line: the chip chance pays 2x and the wheel adds its slot.
            var middle = new[] { Shown()[1], Shown()[4], Shown()[7] };
            // All three middle symbols must be the same type, and it must be one of these two.
            Assert.True(middle.All(t => t == 8) || middle.All(t => t == 9));
            // The chip chance pays twice the bet, so 20 at a bet of 10.
            Assert.Equal(2 * bet, engine._vyhra);
            Assert.False(engine.ListaBot.gameObject.activeSelf);

            Game.Do("click SpinButton", "wait 12");
            Assert.False(feature.gameObject.activeSelf);
            Assert.True(engine.ListaBot.gameObject.activeSelf);
            // The wheel's slot is what exceeds 2x the bet, in bets: a _vyhra of 120 gives (120 -
            // 20) / 10 = 10, which is in the list.
            Assert.Contains((engine._vyhra - 2 * bet) / bet, new[] { 5, 10, 15, 20, 30, 40 });
            Assert.True(engine.ListaBot.SpinButton.interactable);
            Assert.True(engine.ListaBot.RiskButton.interactable);
        }

        [Fact]
        public void ATapDuringASpinStopsTheReelsEarlyAndTheSpinStillEnds()
        {
            var engine = OpenMachine4();
            // The second tap, 0.3 s into the spin, stops the reels early; one second later the
            // spin must be over.
            Game.Do("click SpinButton", "wait 0.3", "click SpinButton", "wait 1");
            Assert.False(Game.Private<bool>(engine, "_isSpinning"));
            var chosen = StatsScript.Instance.LastGeneratedBetWinStatVO;
            var stored = WinPrototypes.Instance.ChipRunnerWinPrototypesList.Concat(WinPrototypes.Instance.ChipRunnerLosePrototypesList);
            // Even after an early stop, the reels must show a stored prototype matching the
            // generated multiplier.
            Assert.Contains(stored, p => p.SymbolTypes.SequenceEqual(Shown()) && Mathf.Approximately(p.BetWinMultiplier, chosen.WinMultiplier));
        }
    }
}
