/*
 * Plays machine 5 at a bet of 10 until BrainScript's feature prototype comes, checking every paid
 * spin's charge, experience, drawn symbols and rounded win. It then runs the free spins, which
 * must not touch the balance and must add each spin's win to _vyhra, until the final win window
 * shows the total. Continue closes the feature, and a last tap collects the total into credit or
 * bonus games. Shown reads five reels and skips the static items, so only the spinning symbols are
 * compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.lucky;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LuckyTest
    {
        static LuckyEngine Engine() => LevelScreenView.Instance._currentLevel.GetComponent<LuckyEngine>();


        // The symbols in the three rows the reels show, reel by reel, bottom row first.
        static List<int> Shown()
        {
            var reels = LevelScreenView.Instance._currentLevel.transform.Find("Reels");
            // Items flagged _isStatic are left out, and spinning items with local y in [0, 330)
            // are sorted upward per reel.
            return Enumerable.Range(1, 5).SelectMany(i => reels.Find("Valec" + i).GetComponentsInChildren<LuckyValecItemScript>()
                .Where(item => !item._isStatic)
                .Select(item => (y: reels.InverseTransformPoint(item.transform.position).y, item._type))
                .Where(x => x.y >= 0 && x.y < 330).OrderBy(x => x.y).Select(x => x._type)).ToList();
        }


        [Fact]
        public void PaidSpinsLandBrainsPrototypesAndAFeaturePrototypeRunsTheFreeSpinsToTheFinalWinWindow()
        {
            Game.Start();
            Game.Do("wait 5");
            var state = GameModel.Instance._GameState;
            // Entry 39 with Experience at its NeedXp, followed by RecountLevel, makes the level
            // take effect before the bet of 10 is chosen.
            state.CurrentLevel = ProfileScript.Instance.PlayerLevelList[39];
            state.Experience = state.CurrentLevel.NeedXp;
            ProfileScript.Instance.RecountLevel();
            state.CurrentSelectedBet = 10;
            PaymentsScript.Instance.AddSoftCurrency(1000);
            Game.Do("click PlayButton5", "wait 1");
            var engine = Engine();
            Assert.Equal(10, engine._sazka);

            // BrainScript gives Lucky a feature prototype on the fifth paid spin at the latest.
            LuckyWinPrototypeVo prototype;
            int paidSpins = 0;
            do
            {
                // A pending win is collected first, so the next tap places a paid spin.
                if (Game.Private<bool>(engine, "_isWin")) Game.Do("click SpinButton", "wait 3");
                int balance = state.SoftCurrency, xp = state.Experience;
                Game.Do("click SpinButton");
                Game.WaitUntilCounted(engine);
                paidSpins++;
                prototype = Game.Private<LuckyWinPrototypeVo>(engine, "LastPrototype");
                Assert.Equal(balance - 10, state.SoftCurrency);
                Assert.True(state.Experience > xp);
                Assert.Equal(prototype.SymbolTypes, Shown());
                // Lucky rounds the win instead of truncating it; Math.Round rounds halves to even,
                // so 10 x 1.25 = 12.5 gives 12.
                Assert.Equal((int)Math.Round(10 * prototype.BetWinMultiplier), engine._vyhra);
            } while (!prototype.IsFeature && paidSpins < 5);
            Assert.True(prototype.IsFeature);

            // The scatters announce the free spins; the spins are not charged and their wins add up.
            var windows = engine.LuckyFeautureGamesWindowsScript;
            Assert.True(windows.FeatureSpinsWindow.activeInHierarchy);
            Assert.Equal(engine._featureSpins.ToString(), windows.FeatureSpinsWindowText.text);
            // Each scatter gives five free spins, less five: three scatters give 10 spins.
            Assert.Equal(5 * prototype.SymbolTypes.Count(x => x == LuckySymbols.Scatter) - 5, engine._featureSpins);
            Game.Do("wait 2");
            Assert.False(windows.gameObject.activeSelf);
            Assert.True(engine.LuckyFreeSpinScript.gameObject.activeSelf);

            int balanceInFeature = state.SoftCurrency;
            // At most 100 free spins are run, stopping when the final win window appears.
            for (int i = 0; i < 100 && !windows.FinalWinWindow.activeInHierarchy; i++)
            {
                int win = engine._vyhra;
                Game.Do("click SpinButton");
                Game.WaitUntilCounted(engine);
                prototype = Game.Private<LuckyWinPrototypeVo>(engine, "LastPrototype");
                Assert.Equal(prototype.SymbolTypes, Shown());
                // Each free spin adds its rounded win to the running _vyhra.
                Assert.Equal(win + (int)Math.Round(10 * prototype.BetWinMultiplier), engine._vyhra);
                // A free-spins window opening mid-feature is given two seconds to close before the
                // next tap.
                if (windows.FeatureSpinsWindow.activeInHierarchy) Game.Do("wait 2");
            }
            // The balance stayed the same through the whole feature.
            Assert.Equal(balanceInFeature, state.SoftCurrency);
            Assert.Equal(0, engine._featureSpins);

            // The final win window shows the feature's total; Continue leaves it to be collected.
            Assert.True(windows.FinalWinWindow.activeInHierarchy);
            int total = engine._vyhra;
            Assert.Equal(string.Format("${0:#,##0}", total), windows.WinCreditText.text);
            Game.Do("wait 1", "click ButtonFinalWinContinue", "wait 1");
            Assert.False(windows.gameObject.activeSelf);
            Assert.False(engine.LuckyFreeSpinScript.gameObject.activeSelf);
            if (total > 0)
            {
                Game.Do("click SpinButton", "wait 3");
                Assert.Equal(0, engine._vyhra);
                // The collected total may go to credit or to bonus games, each worth
                // AG_HODNOTA_V_KREDITOCH credits, so both are summed.
                Assert.Equal(balanceInFeature + total, state.SoftCurrency + state.ActionGames * ProfileScript.AG_HODNOTA_V_KREDITOCH);
            }
        }
    }
}
