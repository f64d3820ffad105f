/*
 * Holds one winning line: its number, symbol type, bet win multiplier, the cell scripts on it, and
 * a joker multiplier that defaults to 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

namespace Assets.Main.src.game.engines.multiplay81
{
    [Serializable]
    public class Multiplay81WinLineVo
    {
        public int _lineNumber;
        public int _symbolType;
        public float _betWinMultiplier;
        public List<Multiplay81ValecItemScript> _items = new List<Multiplay81ValecItemScript>();
        public float _jokerMultiplier = 1;
    }
}
