/*
 * Shows one paytable amount: the bet times a multiplier, truncated to a whole number and shown
 * with a dollar sign and thousands separators.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.paytablePopup
{
    public class PayTableWinText : MonoBehaviour
    {
        public Text CoinsText;

        public void SetValues(int bet, float multiplier)
        {
            var coins = (int)(bet * multiplier);
   
            CoinsText.text = string.Format("${0:#,##0}", coins);
        }

    }
}
