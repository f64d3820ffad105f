namespace Assets.Main.src.app.components
{
    public static class ActionGamesHelper
    {
        public const string AG_SIGN = "AG";

        public const string SG_SIGN = "SG";

        public const string HG_SIGN = "HG";

        public const string MG_SIGN = "MG";

        /// <summary>
        /// Converts whole multiples of a bet-tier rate into bonus games, leaving the remainder in
        /// winCredit. Example: bet 500, winCredit 7000 gives winSg +2 and winCredit 1000. Zero or
        /// negative credit converts nothing.
        /// </summary>
        public static void RecountBonusGames(int bet, ref int winCredit, ref int winAg, ref int winSg, ref int winHg, ref int winMg)
        {
            // Tiers are inclusive upper bounds; each tier's rate is ten times the previous one.
            if (bet <= 100)
            {
                while (winCredit >= 300)
                {
                    winCredit -= 300;
                    winAg += 1;
                }
            }
            else if (bet <= 1000)
            {
                while (winCredit >= 3000)
                {
                    winCredit -= 3000;
                    winSg += 1;
                }
            }
            else if (bet <= 10000)
            {
                while (winCredit >= 30000)
                {
                    winCredit -= 30000;
                    winHg += 1;
                }
            }
            else
            {
                while (winCredit >= 300000)
                {
                    winCredit -= 300000;
                    winMg += 1;
                }

            }
        }
    }
}
