/*
 * Fills the Sizzling paytable. Each of the eight symbol groups gets its labels set to the current
 * bet times a fixed multiplier through PayTableWinText. Ceresna has four tiers and every other
 * group has three. The popup view also loads the PayTableSizzling prefab for any level ID it does
 * not recognise.
 */
using UnityEngine;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;

namespace Assets.Main.src.app.screens.paytablePopup
{
	public class PayTableSizzling : MonoBehaviour, IPayTable
	{
        /// <summary>
        /// All 25 fields must be assigned in the prefab, because Init uses each one without a null
        /// check.
        /// </summary>
        public PayTableWinText Ceresna1, Ceresna2, Ceresna3, Ceresna4;
        public PayTableWinText Hrozno1, Hrozno2, Hrozno3;
        public PayTableWinText Pomaranc1, Pomaranc2, Pomaranc3;
        public PayTableWinText Scatter1, Scatter2, Scatter3;

        public PayTableWinText Sedma1, Sedma2, Sedma3;
        public PayTableWinText Citron1, Citron2, Citron3;
        public PayTableWinText Slivka1, Slivka2, Slivka3;
        public PayTableWinText Melon1, Melon2, Melon3;

        void Awake()
        {
        
        }

        public virtual void Init()
        {
            // With a bet of 20, Sedma3 below shows 20 × 100 = 2,000 and Ceresna1 shows 20.
            var bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._sazka;

            Ceresna1.SetValues(bet, 1);
            Ceresna2.SetValues(bet, 2);
            Ceresna3.SetValues(bet, 5);
            Ceresna4.SetValues(bet, 10);

            Hrozno1.SetValues(bet, 5);
            Hrozno2.SetValues(bet, 10);
            Hrozno3.SetValues(bet, 20);

            Pomaranc1.SetValues(bet, 2);
            Pomaranc2.SetValues(bet, 5);
            Pomaranc3.SetValues(bet, 10);

            Scatter1.SetValues(bet, 2);
            Scatter2.SetValues(bet, 10);
            Scatter3.SetValues(bet, 20);

            Sedma1.SetValues(bet, 10);
            Sedma2.SetValues(bet, 40);
            Sedma3.SetValues(bet, 100);

            Citron1.SetValues(bet, 2);
            Citron2.SetValues(bet, 5);
            Citron3.SetValues(bet, 10);

            Slivka1.SetValues(bet, 2);
            Slivka2.SetValues(bet, 5);
            Slivka3.SetValues(bet, 10);

            Melon1.SetValues(bet, 5);
            Melon2.SetValues(bet, 10);
            Melon3.SetValues(bet, 20);
        }
	}
}
