/*
 * Drives a small panel showing a symbol image and a spin count, using the same code-to-sprite
 * mapping as the feature window's SetType. Show activates the object and slides it in from world Y
 * -800 over 0.5 s. Hide only deactivates it, with no tween. SetSpins hands the number to a
 * TextHelper on the Text object, which animates it over 0.4 s.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.External_Assets.Utils;

namespace Assets.Main.src.game.engines.books
{
    public class BooksFreeSpinScript : MonoBehaviour
    {
        public Image Image;
        public Text Text;

        public Sprite EmptySprite;
        public Sprite AckoSprite;
        public Sprite KackoSprite;
        public Sprite QckoSprite;
        public Sprite JeckoSprite;
        public Sprite DesinaSprite;
        public Sprite VtakSprite;
        public Sprite ScarabeusSprite;
        public Sprite TypekSprite;
        public Sprite SfingaSprite;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Codes 1 to 9 pick the matching sprite in BooksSymbols order. Any other value, Kniha (10)
        /// included, goes through SetSprite(null) and shows EmptySprite.
        /// </summary>
        public void SetType(int type)
        {
            switch (type)
            {
                case 1:
                    {
                        SetSprite(AckoSprite);
                        break;
                    }
                case 2:
                    {
                        SetSprite(KackoSprite);
                        break;
                    }
                case 3:
                    {
                        SetSprite(QckoSprite);
                        break;
                    }
                case 4:
                    {
                        SetSprite(JeckoSprite);
                        break;
                    }
                case 5:
                    {
                        SetSprite(DesinaSprite);
                        break;
                    }
                case 6:
                    {
                        SetSprite(VtakSprite);
                        break;
                    }
                case 7:
                    {
                        SetSprite(ScarabeusSprite);
                        break;
                    }
                case 8:
                    {
                        SetSprite(TypekSprite);
                        break;
                    }
                case 9:
                    {
                        SetSprite(SfingaSprite);
                        break;
                    }
                default:
                    {
                        SetSprite(null);
                        break;
                    }
            }
        }

        public void SetSprite(Sprite sprite)
        {
            // Falls back to EmptySprite when the chosen sprite field is unassigned or null was
            // passed.
            Image.sprite = sprite != null ? sprite : EmptySprite;
        }

        public void SetSpins(int spins)
        {
            // Needs a TextHelper component on the Text object; without one, GetComponent returns
            // null and this line throws a NullReferenceException.
            Text.GetComponent<TextHelper>().SetNumberWithAnimation(spins, 0.4f, 0);
        }

        public void Show()
        {
            gameObject.SetActive(true);
            // From() moves the object from world Y -800 back to its current position.
            gameObject.transform.DOMoveY(-800, 0.5f).From();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
