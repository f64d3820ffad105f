/*
 * Defines serializable result records: WinPrototypeVo holds a list of symbol type numbers, a win
 * flag and a bet multiplier, and four subclasses add game-specific flags and counts. Every
 * constructor starts with an empty SymbolTypes list, and the Lucky variant also starts with an
 * empty ReelsToRespin, so neither list is null on a new object.
 */
using System.Collections.Generic;

namespace Assets.Main.src.game.common
{
    [System.Serializable]
    public class WinPrototypeVo : IWinPrototypeVo
    {
        public List<int> SymbolTypes;

        public bool IsWin { get; set; }
        public float BetWinMultiplier { get; set; }

        public WinPrototypeVo()
        {
            SymbolTypes = new List<int>();
        }
    }

    [System.Serializable]
    public class BooksWinPrototypeVo : WinPrototypeVo
    {
        public bool PadliKnihy;
        public int PocetKnih;

        public BooksWinPrototypeVo()
        {
            SymbolTypes = new List<int>();
        }
    }

    [System.Serializable]
    public class ChipRunnerWinPrototypeVo : WinPrototypeVo
    {
        public bool IsChipChance;

        public ChipRunnerWinPrototypeVo()
        {
            SymbolTypes = new List<int>();
        }
    }

    [System.Serializable]
    public class LuckyWinPrototypeVo : WinPrototypeVo
    {
        public bool IsFeature;
        /// <summary>
        /// Starts as an empty list, not null, so it can be added to straight away.
        /// </summary>
        public List<int> ReelsToRespin;

        public LuckyWinPrototypeVo()
        {
            SymbolTypes = new List<int>();
            ReelsToRespin = new List<int>();
        }
    }

    [System.Serializable]
    public class JokerStrongWinPrototypeVo : WinPrototypeVo
    {
        public bool IsFeatureLow;
        public bool IsFeatureHigh;

        public JokerStrongWinPrototypeVo()
        {
            SymbolTypes = new List<int>();
        }
    }
}
