/*
 * Serializable record of one winning line: the cells it covers, its line number, its symbol code,
 * _bookCountFromStart and its bet multiplier.
 */
using Assets.Main.src.game.engines;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Main.src.game.engines.books
{
    [System.Serializable]
    public class BooksWinLineVo
    {
        public List<BooksValecItemScript> _items = new List<BooksValecItemScript>();

        public int _lineNumber;
        public int _symbolType;
        public int _bookCountFromStart;

        public float _betWinMultiplier;
    }
}     
