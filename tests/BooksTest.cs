/*
 * Plays the Books slot from start to finish: it puts the player on a level with this machine at a
 * bet of 10, spins paid rounds until the prototype brings books, then runs the free-spin feature
 * through its final win window and the collect. The checks compare the engine's fields, the
 * prototype it drew and the symbols that Shown() reads off the reels against the balance in
 * GameModel.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.books;
using Xunit;

namespace Tests
{
    public class BooksTest
    {
        /// <summary>
        /// Each call looks up the engine again on the level that LevelScreenView currently has
        /// open.
        /// </summary>
        static BooksEngine Engine() => LevelScreenView.Instance._currentLevel.GetComponent<BooksEngine>();


        // The symbols in the three rows the reels show, reel by reel, bottom row first.
        static List<int> Shown()
        {
            var reels = LevelScreenView.Instance._currentLevel.transform.Find("Reels");
            // Item positions are taken in the Reels' own coordinates, where a y from 0 up to but
            // not including 330 marks a visible row, and ordering by y within each reel puts the
            // bottom row first.
            return Enumerable.Range(1, 5).SelectMany(i => reels.Find("Valec" + i).GetComponentsInChildren<BooksValecItemScript>()
                .Select(item => (y: reels.InverseTransformPoint(item.transform.position).y, item._type))
                .Where(x => x.y >= 0 && x.y < 330).OrderBy(x => x.y).Select(x => x._type)).ToList();
        }


        [Fact]
        public void BooksStartFreeSpinsWithTheDrawnFeatureSymbolThatEndInTheFinalWinWindow()
        {
            Game.Start();
            Game.Do("wait 5");
            var state = GameModel.Instance._GameState;
            // Puts the player on PlayerLevelList[9] with exactly its NeedXp, and RecountLevel
            // recomputes from there before PlayButton2 opens the machine.
            state.CurrentLevel = ProfileScript.Instance.PlayerLevelList[9];
            state.Experience = state.CurrentLevel.NeedXp;
            ProfileScript.Instance.RecountLevel();
            state.CurrentSelectedBet = 10;
            PaymentsScript.Instance.AddSoftCurrency(1000);
            Game.Do("click PlayButton2", "wait 1");
            var engine = Engine();
            Assert.Equal(10, engine._sazka);

            // A winning line's item pulses up from its normal scale.
            var item = engine.GetComponentsInChildren<BooksValecItemScript>()[0];
            item.Animate(item._type, 0, 3, UnityEngine.Color.yellow, false);
            Game.Do("wait 0.3");
            Assert.True(item.Image.transform.localScale.x > 1.05f);
            item.StopAnimation();

            // BrainScript gives Books a prototype with books on the fifth paid spin at the latest.
            BooksWinPrototypeVo prototype;
            int paidSpins = 0;
            do
            {
                // A win left from the previous spin is settled first, so the next balance reading
                // starts clean.
                if (engine._vyhra > 0) Game.Do("click SpinButton", "wait 3", "click CollectButton", "wait 3");
                int balance = state.SoftCurrency, xp = state.Experience;
                Game.Do("click SpinButton");
                Game.WaitUntilCounted(engine);
                paidSpins++;
                prototype = Game.Private<BooksWinPrototypeVo>(engine, "LastPrototype");
                // Each paid spin costs the bet of 10 and adds experience, and the win is the bet
                // times BetWinMultiplier cut to an int, so a multiplier of 2.5 gives 10 * 2.5 =
                // 25.
                Assert.Equal(balance - 10, state.SoftCurrency);
                Assert.True(state.Experience > xp);
                Assert.Equal(prototype.SymbolTypes, Shown());
                Assert.Equal((int)(10 * prototype.BetWinMultiplier), engine._vyhra);
            } while (!prototype.PadliKnihy && paidSpins < 5);
            Assert.True(prototype.PadliKnihy);
            // The number of Kniha symbols on screen must equal the prototype's PocetKnih.
            Assert.Equal(prototype.PocetKnih, Shown().Count(x => x == BooksSymbols.Kniha));

            // The next press draws the feature symbol; the free-spin panel then shows it.
            var windows = engine.BooksFeautureGamesWindowsScript;
            Game.Do("click SpinButton", "wait 1");
            Assert.True(windows.KnihyWindow.activeInHierarchy);
            Assert.False(engine.ListaBot.gameObject.activeSelf);
            // Ten free spins are granted when the panel opens.
            Assert.Equal(10, Game.Private<int>(engine, "_featureSpins"));
            Game.Do("wait 3");
            Assert.False(windows.gameObject.activeSelf);
            Assert.True(engine.BooksFreeSpinScript.gameObject.activeSelf);
            Assert.InRange(engine._featureSymbol, 1, 9);
            Assert.Equal(windows.KnihyWindowImage.sprite.name, engine.BooksFreeSpinScript.Image.sprite.name);
            // Reel items of the feature symbol switch to the panel's sprite name with F appended.
            Assert.All(engine.GetComponentsInChildren<BooksValecItemScript>().Where(item => item._type == engine._featureSymbol),
                item => Assert.Equal(engine.BooksFreeSpinScript.Image.sprite.name + "F", item.ImageRenderer.sprite.name));

            // Free spins are not charged; their wins add up until the final win window shows them.
            int balanceInFeature = state.SoftCurrency;
            // Runs at most 100 spins, and the win that builds up may only grow until
            // FinalWinWindow appears.
            for (int i = 0; i < 100 && !windows.FinalWinWindow.activeInHierarchy; i++)
            {
                int win = engine._vyhra;
                Game.Do("click SpinButton");
                Game.WaitUntilCounted(engine);
                Assert.True(engine._vyhra >= win);
            }
            Assert.Equal(balanceInFeature, state.SoftCurrency);
            Assert.Equal(0, Game.Private<int>(engine, "_featureSpins"));
            Assert.True(windows.FinalWinWindow.activeInHierarchy);
            int total = engine._vyhra;
            // The window shows the total with a dollar sign and thousands separators, so 12345
            // appears as $12,345.
            Assert.Equal(string.Format("${0:#,##0}", total), windows.WinCreditText.text);

            // The window closes by itself and leaves the win to be collected.
            Game.Do("wait 4");
            Assert.False(windows.gameObject.activeSelf);
            Assert.False(engine.BooksFreeSpinScript.gameObject.activeSelf);
            Assert.Equal(0, engine._featureSymbol);
            Game.Do("click SpinButton", "wait 3");
            Assert.Equal(0, engine._vyhra);
            // After the collecting spin, the balance plus each action game counted at
            // AG_HODNOTA_V_KREDITOCH credits must equal the balance before the feature plus the
            // total.
            Assert.Equal(balanceInFeature + total, state.SoftCurrency + state.ActionGames * ProfileScript.AG_HODNOTA_V_KREDITOCH);
        }
    }
}
