/*
 * Plays the first machine's level through scripted clicks and checks the engine's bookkeeping. It
 * covers bet charging, experience, the reels landing on the chosen prototype, win credit, the
 * red-card gamble, bet limits, the low-credit ads offer and back/menu navigation. Engine and Shown
 * read through LevelScreenView on every call, so they follow whichever level is open. OpenMachine1
 * starts a seeded game, optionally adds credits and opens the level, and every test begins with
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.app.screens.doubleWinCardsPopup;
using Assets.Main.src.game;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.multiplay81;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Multiplay81Test
    {
        static ILevelEngine Engine() => LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>();


        // The symbols in the three rows the reels show, reel by reel, bottom row first.
        static List<int> Shown()
        {
            var reels = LevelScreenView.Instance._currentLevel.transform.Find("Reels");
            // Range(1, 4) walks Valec1 to Valec4. Only items whose y inside Reels lies in [0, 318)
            // count, and sorting by y puts the bottom row first. The result is the four reels'
            // visible symbols one after another, in the same order as a prototype's SymbolTypes.
            return Enumerable.Range(1, 4).SelectMany(i => reels.Find("Valec" + i).GetComponentsInChildren<Multiplay81ValecItemScript>()
                .Select(item => (y: reels.InverseTransformPoint(item.transform.position).y, item._type))
                .Where(x => x.y >= 0 && x.y < 318).OrderBy(x => x.y).Select(x => x._type)).ToList();
        }

        static void OpenMachine1(int coins, int seed = 1)
        {
            Game.Start(seed);
            Game.Do("wait 5");
            // Credits are added only for a positive count, so OpenMachine1(0) keeps whatever
            // balance the new game starts with.
            if (coins > 0) PaymentsScript.Instance.AddSoftCurrency(coins);
            Game.Do("click PlayButton", "wait 1");
        }

        [Fact]
        public void ASpinChargesTheBetGivesXpLandsTheChosenPrototypeAndCollectCreditsTheWin()
        {
            OpenMachine1(1000);
            var state = GameModel.Instance._GameState;
            var engine = Engine();
            int spins = 0;
            // Spins repeat until one wins, at most 40 times. Every spin, winning or not, must
            // charge the _sazka bet, raise experience and show LastPrototype's symbols. Its _vyhra
            // must equal the bet times the prototype's multiplier, truncated to int: a bet of 10
            // with multiplier 1.5 gives 15.
            do
            {
                int balance = state.SoftCurrency, xp = state.Experience, bet = engine._sazka;
                Game.Do("click SpinButton", "wait 10", "click ContinueButton", "wait 1");
                spins++;
                Assert.Equal(balance - bet, state.SoftCurrency);
                Assert.True(state.Experience > xp);
                var prototype = Game.Private<WinPrototypeVo>(engine, "LastPrototype");
                Assert.Equal(prototype.SymbolTypes, Shown());
                Assert.Equal((int)(bet * prototype.BetWinMultiplier), engine._vyhra);
            } while (engine._vyhra == 0 && spins < 40);
            Assert.True(engine._vyhra > 0, "no win in 40 spins");

            // While a win is pending, the next SpinButton click collects it: _vyhra drops to 0 and
            // Credit rises by exactly the win.
            int win = engine._vyhra, before = Credit();
            Game.Do("click SpinButton", "wait 3");
            Assert.Equal(0, engine._vyhra);
            Assert.Equal(before + win, Credit());
        }

        // Credit with the bonus games counted at their worth: collecting may convert a win into them.
        static int Credit() => GameModel.Instance._GameState.SoftCurrency + GameModel.Instance._GameState.ActionGames * ProfileScript.AG_HODNOTA_V_KREDITOCH;

        [Fact]
        public void AGambleGuessDoublesTheWinOrLosesItAndCollectCreditsWhatIsLeft()
        {
            OpenMachine1(1000);
            var engine = Engine();
            bool hit = false, miss = false;
            // Rounds go on until both a red and a non-red first card have been seen, at most 10.
            // The final assert fails if the draws never produced both.
            for (int round = 0; round < 10 && !(hit && miss); round++)
            {
                // A win that cannot be gambled is collected by the next spin.
                for (int i = 0; i < 40 && !(engine._vyhra > 0 && engine.ListaBot.RiskButton.interactable); i++)
                {
                    Game.Do("click SpinButton");
                    // The test waits until the engine has counted the spin. Any popup still open
                    // is backed out so the next click reaches the level.
                    Game.WaitUntilCounted(engine);
                    while (Game.TopPopup() != null) Game.Do("back", "wait 1");
                }
                // The win and the credit are captured before gambling, so both outcomes can be
                // checked against them.
                int win = engine._vyhra, credit = Credit();
                Game.Do("click RiskButton", "wait 1");
                var gamble = ScreenHolder.Instance._openedPopups.Last().Screen.GetComponent<DoubleWinCardsPopup>();
                Game.Do("click RedButton", "wait 1");
                // Guessing red wins when the first card is RED1 or RED2. The gamble's private
                // _vyhra then holds twice the win, for example 30 from 15; otherwise it holds 0.
                bool red = gamble.CardsList[0]._cardType is CardItemScript.RED1 or CardItemScript.RED2;
                hit |= red; miss |= !red;
                Assert.Equal(red ? 2 * win : 0, Game.Private<int>(gamble, "_vyhra"));
                // Only a won gamble needs CollectButton. In both cases no popup may remain after
                // the three-second wait, and credit grows by the doubled win or by nothing.
                if (red) Game.Do("click CollectButton");
                Game.Do("wait 3");
                Assert.Null(Game.TopPopup());
                Assert.Equal(credit + (red ? 2 * win : 0), Credit());
            }
            Assert.True(hit && miss);
        }

        [Fact]
        public void TheBetStaysWithinTheLevelsMaxBet()
        {
            OpenMachine1(0);
            // At the starting level the bet is 10 and the plus button is already off, so 10 is the
            // most that level allows.
            Assert.Equal(10, Engine()._sazka);
            Assert.Contains("SazkaPlusButton  [button (off)]", Game.Do("show"));

            var profile = ProfileScript.Instance;
            // CurrentLevel is set directly, then the machine is left and reopened so the engine
            // picks up the new level's MaxBet. Ten presses of plus stop at MaxBet and ten presses
            // of minus stop at 10, each ending with its button off.
            GameModel.Instance._GameState.CurrentLevel = profile.PlayerLevelList[3];
            Game.Do("click BackButton", "wait 1", "click PlayButton", "wait 1");
            int max = profile.PlayerLevelList[3].MaxBet;
            for (int i = 0; i < 10; i++) Game.Do("click SazkaPlusButton");
            Assert.Equal(max, Engine()._sazka);
            Assert.Contains("SazkaPlusButton  [button (off)]", Game.Do("show"));
            for (int i = 0; i < 10; i++) Game.Do("click SazkaMinusButton");
            Assert.Equal(10, Engine()._sazka);
            Assert.Contains("SazkaMinusButton  [button (off)]", Game.Do("show"));
        }

        [Fact]
        public void ASpinThatLeavesLittleCreditOffersFreeCreditsAndTheNextWithoutCreditOpensNoCash()
        {
            OpenMachine1(15, seed: 3); // its first spin loses
            Application.internetReachability = NetworkReachability.NotReachable; // no video pays
            Assert.DoesNotContain("AdsButton", Game.Do("show"));
            Game.Do("click SpinButton");
            Game.WaitUntilCounted(Engine());
            // The bet of 10 taken from 15 leaves 5, and only now does the AdsButton appear.
            Assert.Equal(5, GameModel.Instance._GameState.SoftCurrency);
            Assert.Contains("AdsButton  [button]", Game.Do("show"));
            Game.Do("click AdsButton", "wait 1");
            Assert.Contains(ScreenHolder.Instance._openedPopups, p => p.ScreenId == "AdsMetaGamePopup");
            while (Game.TopPopup() != null) Game.Do("back", "wait 1");
            // Once the ads popup has been backed out without a video paying, the AdsButton is gone
            // again.
            Assert.DoesNotContain("AdsButton", Game.Do("show"));

            // With 5 credits, below the bet of 10, the spin opens NoCashPopup instead of charging,
            // so the balance stays at 5.
            Game.Do("click SpinButton", "wait 1");
            Assert.Equal("NoCashPopup", Game.TopPopup());
            Assert.Equal(5, GameModel.Instance._GameState.SoftCurrency);
        }

        [Fact]
        public void MenuAndBackOfAMachineOpenedAgainActOnce()
        {
            OpenMachine1(0);
            Game.Do("click BackButton", "wait 1");
            Assert.Equal("StartScreen", ScreenHolder.Instance._currentScreenItem.ScreenId);
            // After the machine is reopened, one Menu click must open exactly one OptionsPopup.
            // One Back click must leave no popup and land on StartScreen.
            Game.Do("click PlayButton", "wait 1", "click MenuButton", "wait 1");
            Assert.Single(ScreenHolder.Instance._openedPopups, p => p.ScreenId == "OptionsPopup");
            Game.Do("click CloseButton", "wait 1", "click BackButton", "wait 1");
            Assert.Empty(ScreenHolder.Instance._openedPopups);
            Assert.Equal("StartScreen", ScreenHolder.Instance._currentScreenItem.ScreenId);
        }
    }
}
