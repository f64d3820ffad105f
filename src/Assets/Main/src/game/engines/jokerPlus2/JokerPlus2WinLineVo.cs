using System.Collections.Generic;

namespace Assets.Main.src.game.engines.jokerPlus2
{
    /// <summary>
    /// One winning entry: its line number (-1 for the full screen), symbol, joker count, bet
    /// multiplier and the cells in play order.
    /// </summary>
    [System.Serializable]
    public class JokerPlus2WinLineVo
    {
        public int _lineNumber;
        public int _symbolType;
        public int _jokerCount;
        public float _betWinMultiplier;
        public List<JokerPlus2ValecItemScript> _items = new List<JokerPlus2ValecItemScript>();
    }
}
