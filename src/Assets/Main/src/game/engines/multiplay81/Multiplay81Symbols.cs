/*
 * Defines the integer codes 1 to 8 for the eight reel symbols and turns a code back into its name.
 * The item script compares against these same constants when it picks sprites and win sounds.
 */
using UnityEngine;

namespace Assets.Main.src.game.engines.multiplay81
{
    public static class Multiplay81Symbols
    {
        public const int Ceresna = 1;
        public const int Citron = 2;
        public const int Pomaranc = 3;
        public const int Slivka = 4;
        public const int Hrozno = 5;
        public const int Melon = 6;
        public const int Sedma = 7;
        /// <summary>
        /// Joker is the symbol whose sprite the item script swaps for the line's symbol when a
        /// multiplier applies.
        /// </summary>
        public const int Joker = 8;

        /// <summary>
        /// Any value outside 1 to 8, including 0, falls to the default and returns "invalid symbol"
        /// instead of throwing.
        /// </summary>
        public static string GetSymbolString(int symbol)
        {
            switch (symbol)
            {
                case Ceresna:
                    {
                        return "Ceresna";
                    }
                case Citron:
                    {
                        return "Citron";
                    }
                case Pomaranc:
                    {
                        return "Pomaranc";
                    }
                case Slivka:
                    {
                        return "Slivka";
                    }
                case Hrozno:
                    {
                        return "Hrozno";
                    }
                case Melon:
                    {
                        return "Melon";
                    }
                case Sedma:
                    {
                        return "Sedma";
                    }
                case Joker:
                    {
                        return "Joker";
                    }
                default:
                    {
                        return "invalid symbol";
                    }
            }
        }
    }
}
