/*
 * Converts a credit win into whole bonus games of a single kind, chosen by the first bet threshold
 * in ProfileScript that the bet does not exceed. The credit left over stays in winCredit.
 */
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.components
{
    public static class ActionGamesHelper
    {
        public const string AG_SIGN = "AG";

        public const string SG_SIGN = "SG";

        public const string HG_SIGN = "HG";

        public const string MG_SIGN = "MG";

        public static void RecountBonusGames(int bet, ref int winCredit, ref int winAg, ref int winSg, ref int winHg, ref int winMg)
        {
            // Only the first matching branch runs, so the other counters stay unchanged. For
            // example, with an AG_HODNOTA_V_KREDITOCH of 100 and a winCredit of 250, the loop adds
            // 2 to winAg and leaves 50.
            if (bet <= ProfileScript.AG_HORNA_HRANICA_STAVKY)
            {
                while (winCredit >= ProfileScript.AG_HODNOTA_V_KREDITOCH)
                {
                    winCredit -= ProfileScript.AG_HODNOTA_V_KREDITOCH;
                    winAg += 1;
                }
            }
            else if (bet <= ProfileScript.SG_HORNA_HRANICA_STAVKY)
            {
                while (winCredit >= ProfileScript.SG_HODNOTA_V_KREDITOCH)
                {
                    winCredit -= ProfileScript.SG_HODNOTA_V_KREDITOCH;
                    winSg += 1;
                }
            }
            else if (bet <= ProfileScript.HG_HORNA_HRANICA_STAVKY)
            {
                while (winCredit >= ProfileScript.HG_HODNOTA_V_KREDITOCH)
                {
                    winCredit -= ProfileScript.HG_HODNOTA_V_KREDITOCH;
                    winHg += 1;
                }
            }
            else
            {
                // Bets above every earlier threshold fall through to this branch.
                while (winCredit >= ProfileScript.MG_HODNOTA_V_KREDITOCH)
                {
                    winCredit -= ProfileScript.MG_HODNOTA_V_KREDITOCH;
                    winMg += 1;
                }

            }
        }
    }
}
