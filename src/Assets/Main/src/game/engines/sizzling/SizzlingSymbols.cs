/*
 * Defines integer codes 1 to 9 for the slot symbols and turns each code into a lowercase string
 * name.
 */
using UnityEngine;

namespace Assets.Main.src.game.engines.sizzling
{
    public static class SizzlingSymbols
    {
        /// <summary>
        /// Codes start at 1, so 0 is not a symbol; SizzlingValecItemScript.SetType and
        /// NahradJokerov switch on these same literal values 1 to 9 to pick a sprite.
        /// </summary>
        public const int Citron = 1;
        public const int Pomaranc = 2;
        public const int Ceresna = 3;
        public const int Melon = 4;
        public const int Hrozno = 5;
        public const int Slivka = 6;
        public const int Sedma = 7;
        public const int Joker = 8;
        public const int Scatter = 9;

        public static string GetSymbolString(int symbol)
        {
            switch( symbol )
            {
                case Citron:
                    return "citron";
                case Pomaranc:
                    return "pomaranc";
                case Ceresna:
                    return "ceresna";
                case Melon:
                    return "melon";
                case Hrozno:
                    return "hrozno";
                case Slivka:
                    return "slivka";
                case Sedma:
                    return "sedma";
                case Joker:
                    return "joker";
                case Scatter:
                    return "scatter";
                // Any code outside 1 to 9, including 0 and negatives, lands here instead of
                // throwing.
                default:
                    return "invalid symbol";
            }
        }
    }
}
