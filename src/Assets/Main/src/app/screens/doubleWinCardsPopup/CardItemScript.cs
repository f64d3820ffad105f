/*
 * Holds one card image for the double-up popup and switches its sprite by card code. SetItemType
 * stores a code (BACK, RED1, RED2, BLACK1 or BLACK2) and shows the matching sprite. SetAlpha
 * changes only the image's transparency. While _isBlinking is set, Update toggles the GrayScale
 * material until ClearBlinking turns it off and resets it to 0.
 */
using UnityEngine;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.doubleWinCardsPopup
{
    public class CardItemScript : MonoBehaviour
    {
        public Sprite CardBackSprite;
        public Sprite CardBlack1Sprite;
        public Sprite CardBlack2Sprite;
        public Sprite CardRed1Sprite;
        public Sprite CardRed2Sprite;
        public  const int BACK = 0;
        public const int RED1 = 1;
        public const int RED2 = 2;
        public const int BLACK1 = 3;
        public const int BLACK2 = 4;

        /// <summary>
        /// The popup reads this field directly to judge a guess, and it can also write it without
        /// changing the sprite.
        /// </summary>
        public int _cardType = BACK;
        public bool _isBlinking;
        bool blinkState;
        float blinkTimer;

        public DynamicMaterial GrayScale;

        public void SetItemType(int itemType)
        {
            // The code is stored even when it matches no case below, and in that case the sprite
            // stays as it was.
            _cardType = itemType;

            switch (itemType)
            {
                case RED1:
                    GetComponent<UnityEngine.UI.Image>().sprite = CardRed1Sprite;
                    break;

                case RED2:
                    GetComponent<UnityEngine.UI.Image>().sprite = CardRed2Sprite;
                    break;

                case BLACK1:
                    GetComponent<UnityEngine.UI.Image>().sprite = CardBlack1Sprite;
                    break;

                case BLACK2:
                    GetComponent<UnityEngine.UI.Image>().sprite = CardBlack2Sprite;
                    break;
                case BACK:
                    GetComponent<UnityEngine.UI.Image>().sprite = CardBackSprite;
                    break;
            }
        }





        public void SetAlpha(float alpha)
        {
            Color color = GetComponent<UnityEngine.UI.Image>().color;
            color.a = alpha;
            GetComponent<UnityEngine.UI.Image>().color = color;
        }

        public void ClearBlinking() {
            _isBlinking = false;
            GrayScale.SetGrey(0f);
        }

        void Update()
        {
            // ClearBlinking does not reset blinkState or blinkTimer, so a later blink carries on
            // from where the last one stopped.
            if (_isBlinking) {
                if (blinkTimer > 0) {
                    blinkTimer -= Time.deltaTime;
                } else {
                    // When the timer runs out it is set to 0.2 seconds again and the grey level
                    // flips, so one grey-on/grey-off cycle takes about 0.4 seconds. The first flip
                    // happens on the first frame because blinkTimer starts at 0.
                    blinkTimer = 0.2f;
                    if (blinkState == true) {
                        GrayScale.SetGrey(1f);
                    } else {
                        GrayScale.SetGrey(0f);
                    }
                    blinkState = !blinkState;

                }
            }
           
        }

    }
}
