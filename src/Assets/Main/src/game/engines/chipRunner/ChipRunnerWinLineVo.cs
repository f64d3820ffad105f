/*
 * Serializable record for one line: its number, symbol type, a float bet-win multiplier and its
 * list of cells, empty by default.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.src.game.engines.chipRunner
{
    [Serializable]
    public class ChipRunnerWinLineVo
    {
        public int _lineNumber;
        public int _symbolType;
        public float _betWinMultiplier;
        public List<ChipRunnerValecItemScript> _items = new List<ChipRunnerValecItemScript>();
    }
}
