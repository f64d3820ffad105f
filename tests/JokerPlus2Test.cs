/*
 * Checks one scripted spin on machine 6. A first start saves a level-50 profile with five spins
 * already on that slot, and a second start in the same data folder loads it as a returning player
 * would. The sixth spin must charge the bet, land the engine's LastPrototype on the reels and,
 * once counting ends, pay 54 times the bet.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.jokerPlus2;
using Xunit;

namespace Tests
{
    public class JokerPlus2Test
    {

        // The symbols in the three rows the reels show, reel by reel, bottom row first.
        static List<int> Shown()
        {
            var reels = LevelScreenView.Instance._currentLevel.transform.Find("Reels");
            // Items with local y in [0, 318) on Valec1 to Valec3 are sorted upward, giving nine
            // symbols in reel order.
            return Enumerable.Range(1, 3).SelectMany(i => reels.Find("Valec" + i).GetComponentsInChildren<JokerPlus2ValecItemScript>()
                .Select(item => (y: reels.InverseTransformPoint(item.transform.position).y, item._type))
                .Where(x => x.y >= 0 && x.y < 318).OrderBy(x => x.y).Select(x => x._type)).ToList();
        }

        [Fact]
        public void ASpinChargesTheBetLandsTheChosenPrototypeAndCountsItsWin()
        {
            // A returning player at level 50, where machine 6 opens, with five spins on it: for the
            // sixth BrainScript scripts a 54x win.
            var dir = Game.Start();
            Game.Do("wait 5");
            // Entry 49 is level 50, and setting Experience to its NeedXp puts the player at that
            // level's threshold.
            var level50 = ProfileScript.Instance.PlayerLevelList[49];
            GameModel.Instance._GameState.CurrentLevel = level50;
            GameModel.Instance._GameState.Experience = level50.NeedXp;
            GameModel.Instance._GameState.SpinsOnSlot6Count = 5;
            GameModel.Instance.Save();
            // The same seed and folder reload the saved profile, as a returning start does.
            Game.Start(1, dir);
            Game.Do("wait 5");
            PaymentsScript.Instance.AddSoftCurrency(200000);
            Game.Do("click PlayButton6", "wait 1");

            var state = GameModel.Instance._GameState;
            var engine = LevelScreenView.Instance._currentLevel.GetComponent<JokerPlus2Engine>();
            int balance = state.SoftCurrency, bet = engine._sazka;
            Game.Do("click SpinButton", "wait 3");
            Assert.Equal(balance - bet, state.SoftCurrency);
            // LastPrototype is private, so it is read by reflection.
            var prototype = Game.Private<WinPrototypeVo>(engine, "LastPrototype");
            Assert.Equal(54f, prototype.BetWinMultiplier);
            Assert.Equal(prototype.SymbolTypes, Shown());

            // Forty seconds lets the win count finish; at a bet of 10, _vyhra must then be 540.
            Game.Do("wait 40");
            Assert.False(Game.Private<bool>(engine, "_isCountingWin"));
            Assert.Equal(54f, engine._totalWinMultiplier);
            Assert.Equal(bet * 54, engine._vyhra);
        }
    }
}
