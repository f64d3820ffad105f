/*
 * Fills the Multiplay81 paytable with two amounts per symbol, where the second multiplier is
 * always double the first. PayTableWinText computes each amount as the current bet times the
 * multiplier.
 */
using UnityEngine;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;

namespace Assets.Main.src.app.screens.paytablePopup
{
	public class PayTableMultiplay81 : MonoBehaviour, IPayTable
	{
        public PayTableWinText Ceresna1, Ceresna2, Citron1, Citron2, Pomaranc1, Pomaranc2;
        public PayTableWinText Slivka1, Slivka2, Hrozno1, Hrozno2, Melon1, Melon2, Sedma1, Sedma2;

        public virtual void Init()
        {
            // The bet is read once per Init. With a bet of 30, Sedma2 shows 300.
            var bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._sazka;

            Ceresna1.SetValues(bet, 1);
            Ceresna2.SetValues(bet, 2);

            Citron1.SetValues(bet, 1);
            Citron2.SetValues(bet, 2);

            Pomaranc1.SetValues(bet, 1);
            Pomaranc2.SetValues(bet, 2);

            Slivka1.SetValues(bet, 1);
            Slivka2.SetValues(bet, 2);

            Hrozno1.SetValues(bet, 2);
            Hrozno2.SetValues(bet, 4);

            Melon1.SetValues(bet, 2);
            Melon2.SetValues(bet, 4);

            Sedma1.SetValues(bet, 5);
            Sedma2.SetValues(bet, 10);
        }
    }
}
