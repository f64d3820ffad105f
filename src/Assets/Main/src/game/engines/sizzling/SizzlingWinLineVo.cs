/*
 * Serializable record of one winning line: its number, its symbol, the reel items that form it,
 * and its bet and joker multipliers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Main.src.game.engines.sizzling
{
    [Serializable]
    public class SizzlingWinLineVo
    {
        public int _lineNumber;
        public int _symbolType;
        public List<SizzlingValecItemScript> _items = new List<SizzlingValecItemScript>();
        public int _betWinMultiplier = 0;
        public int _jokerMultiplier = 1;
    }
}
