/*
 * Fills the LuckyLuck paytable with fractional multipliers of the current bet: two categories with
 * three labels and two with four. PayTableWinText truncates bet × multiplier to an int, so small
 * bets can display zero.
 */
using UnityEngine;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;

namespace Assets.Main.src.app.screens.paytablePopup
{
	public class PayTableLuckyLuck : MonoBehaviour, IPayTable
	{
        public PayTableWinText Kategoria1_1, Kategoria1_2, Kategoria1_3;
        public PayTableWinText Kategoria2_1, Kategoria2_2, Kategoria2_3;
        public PayTableWinText Kategoria3_1, Kategoria3_2, Kategoria3_3, Kategoria3_4;
        public PayTableWinText Kategoria4_1, Kategoria4_2, Kategoria4_3, Kategoria4_4;


        public virtual void Init()
        {
            var bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._sazka;

            // For a bet of 5, 5 × 0.1 = 0.5 truncates to $0. A bet of 10 gives $1.
            Kategoria1_1.SetValues(bet, 0.1f);
            Kategoria1_2.SetValues(bet, 0.2f);
            Kategoria1_3.SetValues(bet, 0.4f);

            Kategoria2_1.SetValues(bet, 0.2f);
            Kategoria2_2.SetValues(bet, 0.4f);
            Kategoria2_3.SetValues(bet, 0.8f);

            Kategoria3_1.SetValues(bet, 0.1f);
            Kategoria3_2.SetValues(bet, 0.3f);
            Kategoria3_3.SetValues(bet, 0.6f);
            // For a bet of 3, 3 × 1.5 = 4.5 shows as $4.
            Kategoria3_4.SetValues(bet, 1.5f);

            Kategoria4_1.SetValues(bet, 0.2f);
            Kategoria4_2.SetValues(bet, 0.5f);
            Kategoria4_3.SetValues(bet, 1);
            Kategoria4_4.SetValues(bet, 2);
        }
    }
}
