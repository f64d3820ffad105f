/*
 * Fills the JokerPlus2 paytable with eight categories of two amounts each, which PayTableWinText
 * computes from the current bet. In every category the second multiplier is one and a half times
 * the first: 1 and 1.5, 4 and 6, 6 and 9, 20 and 30.
 */
using UnityEngine;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;

namespace Assets.Main.src.app.screens.paytablePopup
{
	public class PayTableJokerPlus2 : MonoBehaviour, IPayTable
	{
        public PayTableWinText Kategoria1_1, Kategoria1_2;
        public PayTableWinText Kategoria2_1, Kategoria2_2;
        public PayTableWinText Kategoria3_1, Kategoria3_2;
        public PayTableWinText Kategoria4_1, Kategoria4_2;
        public PayTableWinText Kategoria5_1, Kategoria5_2;
        public PayTableWinText Kategoria6_1, Kategoria6_2;
        public PayTableWinText Kategoria7_1, Kategoria7_2;
        public PayTableWinText Kategoria8_1, Kategoria8_2;

        public virtual void Init()
        {
            // The bet is read at Init time, so the values reflect the stake when the popup opens.
            // This lookup needs LevelScreenView.Instance and its current level to be set.
            var bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._sazka;


            Kategoria1_1.SetValues(bet, 1);
            // With a bet of 5 this gives 7.5, which PayTableWinText truncates to 7 before display.
            Kategoria1_2.SetValues(bet, 1.5f);

            Kategoria2_1.SetValues(bet, 1);
            Kategoria2_2.SetValues(bet, 1.5f);

            Kategoria3_1.SetValues(bet, 1);
            Kategoria3_2.SetValues(bet, 1.5f);

            Kategoria4_1.SetValues(bet, 1);
            Kategoria4_2.SetValues(bet, 1.5f);

            Kategoria5_1.SetValues(bet, 4);
            Kategoria5_2.SetValues(bet, 6);

            Kategoria6_1.SetValues(bet, 4);
            Kategoria6_2.SetValues(bet, 6);

            Kategoria7_1.SetValues(bet, 6);
            Kategoria7_2.SetValues(bet, 9);

            Kategoria8_1.SetValues(bet, 20);
            Kategoria8_2.SetValues(bet, 30);
        }
    }
}
