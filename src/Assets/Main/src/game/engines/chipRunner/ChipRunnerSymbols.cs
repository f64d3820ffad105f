namespace Assets.Main.src.game.engines.chipRunner
{
    /// <summary>
    /// Symbol ids run from 1 to 9; 0 and other values are not symbols.
    /// </summary>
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

        public static string GetSymbolString(int symbol)
        {
            // Case labels repeat the constant values and must stay in step with them; unknown ids
            // yield a text, not an exception.
            switch (symbol)
            {
                case 1:
                    return "Ceresna";
                case 2:
                    return "Slivka";
                case 3:
                    return "Hruska";
                case 4:
                    return "Zvonec";
                case 5:
                    return "Melon";
                case 6:
                    return "Bar";
                case 7:
                    return "Sedma";
                case 8:
                    return "BlueChip";
                case 9:
                    return "RedChip";
                default:
                    return "invalid symbol";
            }
        }
    }
}
