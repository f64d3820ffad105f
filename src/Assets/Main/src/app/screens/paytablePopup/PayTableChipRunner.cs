/*
 * Fills the ChipRunner paytable. Nine symbol labels get bet times a fixed multiplier through
 * PayTableWinText. A separate list of texts is filled from a multiplier table and shown in a short
 * number format. PayTablePopupView calls Init after it instantiates the prefab.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;
using Assets.External_Assets.Utils;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.paytablePopup
{
	public class PayTableChipRunner : MonoBehaviour, IPayTable
	{
        public PayTableWinText Ceresna, Hruska, Zvonec, Sedma, BlueChip, RedChip, Slivka, Melon, Bar;
        /// <summary>
        /// Must hold at least as many entries as _multipliers, which has twelve. Index i receives
        /// the amount for _multipliers[i].
        /// </summary>
        public List<Text> KolesoTexts = new List<Text>();

        /// <summary>
        /// Multipliers in display order for KolesoTexts. They are whole numbers, so the amounts
        /// stay integers.
        /// </summary>
        private List<int> _multipliers = new List<int> { 40, 10, 20, 30, 5, 15, 30, 15, 5, 30, 20, 10 };

        public virtual void Init()
        {
            var bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._sazka;

            Ceresna.SetValues(bet, 8);
            Hruska.SetValues(bet, 12);
            Zvonec.SetValues(bet, 16);
            Sedma.SetValues(bet, 60);
            BlueChip.SetValues(bet, 2);
            RedChip.SetValues(bet, 2);
            Slivka.SetValues(bet, 8);
            Melon.SetValues(bet, 20);
            Bar.SetValues(bet, 40);

            for (var i = 0; i < _multipliers.Count; i++)
            {
                // Integer product. For example, a bet of 250 at index 0 gives 250 × 40 = 10000,
                // which StringHelper then shortens and the format prefixes with a dollar sign.
                var winval = bet * _multipliers[i];
                KolesoTexts[i].text = string.Format("${0}", StringHelper.FormatNumberToShortString(winval));
            }
        }
    }
}
