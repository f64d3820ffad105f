/*
 * Fills the JokerStrong paytable from the current bet. Category 1 has four payout labels and
 * categories 2 to 8 have three each, and every label is set to bet times its fixed multiplier
 * through PayTableWinText. Several categories share the same multiplier rows: 2/5/10 for
 * categories 2 to 4 and 5/10/20 for categories 5 and 6. Category 7 carries the largest values.
 */
using UnityEngine;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;

namespace Assets.Main.src.app.screens.paytablePopup
{
	public class PayTableJokerStrong : MonoBehaviour, IPayTable
	{
        /// <summary>
        /// All 25 fields must be wired in the prefab, since Init uses each one directly.
        /// </summary>
        public PayTableWinText Kategoria1_1, Kategoria1_2, Kategoria1_3, Kategoria1_4;
        public PayTableWinText Kategoria2_1, Kategoria2_2, Kategoria2_3;
        public PayTableWinText Kategoria3_1, Kategoria3_2, Kategoria3_3;
        public PayTableWinText Kategoria4_1, Kategoria4_2, Kategoria4_3;
        public PayTableWinText Kategoria5_1, Kategoria5_2, Kategoria5_3;
        public PayTableWinText Kategoria6_1, Kategoria6_2, Kategoria6_3;
        public PayTableWinText Kategoria7_1, Kategoria7_2, Kategoria7_3;
        public PayTableWinText Kategoria8_1, Kategoria8_2, Kategoria8_3;

        public virtual void Init()
        {
            // Same bet lookup as the other paytables. It needs LevelScreenView.Instance and its
            // current level to be set when Init runs.
            var bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._sazka;


            Kategoria1_1.SetValues(bet, 1);
            Kategoria1_2.SetValues(bet, 2);
            Kategoria1_3.SetValues(bet, 5);
            Kategoria1_4.SetValues(bet, 10);

            Kategoria2_1.SetValues(bet, 2);
            Kategoria2_2.SetValues(bet, 5);
            Kategoria2_3.SetValues(bet, 10);

            Kategoria3_1.SetValues(bet, 2);
            Kategoria3_2.SetValues(bet, 5);
            Kategoria3_3.SetValues(bet, 10);

            Kategoria4_1.SetValues(bet, 2);
            Kategoria4_2.SetValues(bet, 5);
            Kategoria4_3.SetValues(bet, 10);

            Kategoria5_1.SetValues(bet, 5);
            Kategoria5_2.SetValues(bet, 10);
            Kategoria5_3.SetValues(bet, 20);

            Kategoria6_1.SetValues(bet, 5);
            Kategoria6_2.SetValues(bet, 10);
            Kategoria6_3.SetValues(bet, 20);

            Kategoria7_1.SetValues(bet, 10);
            Kategoria7_2.SetValues(bet, 40);
            // With a bet of 50 this label shows 50 × 100 = 5,000, with the group separator taken
            // from the current culture.
            Kategoria7_3.SetValues(bet, 100);

            Kategoria8_1.SetValues(bet, 2);
            Kategoria8_2.SetValues(bet, 10);
            Kategoria8_3.SetValues(bet, 20);
        }
    }
}
