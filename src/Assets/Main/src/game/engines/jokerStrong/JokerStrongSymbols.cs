/*
 * Integer codes for the reel symbols: seven ordinary symbols numbered 1 to 7, Scatter as 8 and
 * Joker as 9. A lookup turns a code into a readable name.
 */
using UnityEngine;

namespace Assets.Main.src.game.engines.jokerStrong
{
    public static class JokerStrongSymbols
    {

        public const int Symbol1 = 1;

        public const int Symbol2 = 2;

        public const int Symbol3 = 3;

        public const int Symbol4 = 4;

        public const int Symbol5 = 5;

        public const int Symbol6 = 6;

        public const int Symbol7 = 7;

        public const int Scatter = 8;

        public const int Joker = 9;

        /// <summary>
        /// Returns the name of the matching constant. Any code outside 1 to 9, such as 0 or a
        /// negative number, gives "invalid symbol" and does not throw.
        /// </summary>
        public static string GetSymbolString(int symbol)
        {

            switch (symbol)
            {
                case Symbol1: {
                        return "Symbol1";
                    }
                case Symbol2: {
                        return "Symbol2";
                    }
                case Symbol3: {
                        return "Symbol3";
                    }
                case Symbol4: {
                        return "Symbol4";
                    }
                case Symbol5: {
                        return "Symbol5";
                    }
                case Symbol6: {
                        return "Symbol6";
                    }
                case Symbol7: {
                        return "Symbol7";
                    }
                case Scatter: {
                        return "Scatter";
                    }
                case Joker: {
                        return "Joker";
                    }
                default: {
                        return "invalid symbol";
                    }
            }
        }
    }
}
