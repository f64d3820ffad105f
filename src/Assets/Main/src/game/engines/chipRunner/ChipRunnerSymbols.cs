/*
 * Defines the nine symbol ids 1 to 9 that ChipRunnerValecItemScript switches on, and maps each id
 * back to its constant's name as a string.
 */
namespace Assets.Main.src.game.engines.chipRunner
{
    public static class ChipRunnerSymbols
    {
        public const int Ceresna = 1;
        public const int Slivka = 2;
        public const int Hruska = 3;
        public const int Zvonec = 4;
        public const int Melon = 5;
        public const int Bar = 6;
        public const int Sedma = 7;
        public const int BlueChip = 8;
        public const int RedChip = 9;

        /// <summary>
        /// Each known id returns exactly its constant's name, e.g. 7 gives "Sedma"; 0 or anything
        /// above 9 falls to the default.
        /// </summary>
        public static string GetSymbolString(int symbol)
        {
            // Unknown ids yield a text, not an exception.
            switch (symbol)
            {
                case Ceresna:
                    return "Ceresna";
                case Slivka:
                    return "Slivka";
                case Hruska:
                    return "Hruska";
                case Zvonec:
                    return "Zvonec";
                case Melon:
                    return "Melon";
                case Bar:
                    return "Bar";
                case Sedma:
                    return "Sedma";
                case BlueChip:
                    return "BlueChip";
                case RedChip:
                    return "RedChip";
                default:
                    return "invalid symbol";
            }
        }
    }
}
