/*
 * One rung of the double-up payout ladder: the popup writes its amount into CoinsText, SetIsActive
 * swaps the background between the active and normal sprite, and SipkaLeft and SipkaRight mark
 * where the popup's arrows point.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.doubleWinCardsPopup
{
    public class GambleItemScript : MonoBehaviour
    {
        public GameObject Background;
        public Text CoinsText;
        public Sprite NormalSprite;
        public Sprite ActiveSprite;

        public GameObject SipkaLeft;
        public GameObject SipkaRight;

        public void SetIsActive(bool isActive) {
            if (isActive)
            {
                Background.GetComponent<Image>().sprite = ActiveSprite;
            }
            else {
                Background.GetComponent<Image>().sprite = NormalSprite;
            }
        }
    }
}
