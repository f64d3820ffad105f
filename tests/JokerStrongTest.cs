/*
 * Plays machine 7 at a bet of 10 until a prototype with a walking joker opens the feature window,
 * checking every earlier spin's charge, drawn symbols and truncated win. It then follows the
 * feature from its start panel to its end panel and checks that the end panel's text, the engine's
 * win and the reels all match the same prototype. Shown reads five reels from the reel transforms,
 * and the long waits between taps let the spin, the count and the feature finish.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.jokerStrong;
using Xunit;

namespace Tests
{
    public class JokerStrongTest
    {
        static ILevelEngine Engine() => LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>();


        // The symbols in the three rows the reels show, reel by reel, bottom row first.
        static List<int> Shown()
        {
            var reels = LevelScreenView.Instance._currentLevel.transform.Find("Reels");
            // Five reels with three visible rows each give 15 symbols; items count when their
            // local y is in [0, 321), so reel 3's middle row is index 7.
            return Enumerable.Range(1, 5).SelectMany(i => reels.Find("Valec" + i).GetComponentsInChildren<JokerStrongValecItemScript>()
                .Select(item => (y: reels.InverseTransformPoint(item.transform.position).y, item._type))
                .Where(x => x.y >= 0 && x.y < 321).OrderBy(x => x.y).Select(x => x._type)).ToList();
        }

        [Fact]
        public void SpinsPayTheChosenPrototypeAndAJokerInTheMiddleWalks()
        {
            Game.Start();
            Game.Do("wait 5");
            PaymentsScript.Instance.AddSoftCurrency(10000);
            var state = GameModel.Instance._GameState;
            state.CurrentLevel = ProfileScript.Instance.PlayerLevelList[59];
            Game.Do("click PlayButton7", "wait 1");
            var engine = Engine();
            // Up to 30 taps lower the bet until it is 10 or less; exactly 10 is asserted next.
            for (int i = 0; i < 30 && engine._sazka > 10; i++) Game.Do("click SazkaMinusButton");
            int bet = engine._sazka;
            Assert.Equal(10, bet);

            // Passing true finds the window even while inactive; its activeSelf turning on is the
            // loop's exit.
            var window = LevelScreenView.Instance._currentLevel.GetComponentInChildren<JokerStrongFGWindowScript>(true);
            JokerStrongWinPrototypeVo prototype;
            int spins = 0;
            while (true)
            {
                int balance = state.SoftCurrency;
                // After 3.5 s the reels have stopped, so the drawn symbols and the chosen
                // prototype can be compared before any win counting is awaited.
                Game.Do("click SpinButton", "wait 3.5");
                spins++;
                Assert.Equal(balance - bet, state.SoftCurrency);
                prototype = Game.Private<WinPrototypeVo>(engine, "LastPrototype") as JokerStrongWinPrototypeVo;
                Assert.Equal(prototype.SymbolTypes, Shown());
                if (window.gameObject.activeSelf) break;
                // The feature must come within five spins.
                Assert.True(spins < 6, "no walking joker on the sixth spin");

                // The extra 12 s lets the win count finish before _vyhra is checked.
                Game.Do("wait 12");
                Assert.Equal((int)(bet * prototype.BetWinMultiplier), engine._vyhra);
                // A nonzero win is collected by a tap before the next paid spin; if the bonus
                // games popup opens, its Collect must be tapped too.
                if (engine._vyhra == 0) continue;
                Game.Do("click SpinButton", "wait 3");
                if (Game.TopPopup() == "ActionGamesPopup") Game.Do("click CollectButton", "wait 5");
                Assert.Equal(0, engine._vyhra);
            }

            // The joker in the middle of reel 3 opens the start panel; the joker walks and the
            // end panel shows the whole win.
            Assert.True(prototype.IsFeatureLow || prototype.IsFeatureHigh);
            // The feature needs type 9 in reel 3's middle row, index 7 of the list.
            Assert.Equal(9, Shown()[7]);
            Assert.True(window.PanelStart.activeSelf);
            Assert.False(engine.ListaBot.gameObject.activeSelf);
            int win = (int)(bet * prototype.BetWinMultiplier);
            // The feature runs for up to 120 s of game time until its end panel shows.
            for (int i = 0; i < 120 && !window.PanelEnd.activeSelf; i++) Game.Do("wait 1");
            Assert.True(window.PanelEnd.activeSelf);
            Game.Do("wait 2");
            // The format adds thousands separators: a win of 1500 reads "$1,500".
            Assert.Equal("$" + win.ToString("#,##0"), window.WinCreditText.text);
            Game.Do("wait 2");
            Assert.False(window.gameObject.activeSelf);
            Assert.True(engine.ListaBot.gameObject.activeSelf);
            Assert.Equal(win, engine._vyhra);
            // After the feature, the reels show the prototype's symbols again.
            Assert.Equal(prototype.SymbolTypes, Shown());
        }
    }
}
