/*
 * Shows one of three panels (KnihyWindow, MoreSpinsWindows, FinalWinWindow) over a screenshot
 * backdrop and tells LevelEngine when each panel's timed sequence ends. Each Show method first
 * calls RenderBackground, which captures the screen and hides LevelEngine's ListaBot and
 * _BookSelector. It then activates only its own panel and slides it in with a DOTween sequence
 * tagged "BooksTweensId". ShowKnihyWindow also flashes the nine non-Kniha symbols in random order
 * and stores the last one as LevelEngine._featureSymbol. HideAll undoes all this: it hides every
 * panel, shows the two LevelEngine objects again and destroys the screenshot sprite and texture,
 * so it belongs after each Show call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils.screenshot;

namespace Assets.Main.src.game.engines.books
{
    public class BooksFeautureGamesWindowsScript : MonoBehaviour
    {
        public Image Background;
        /// <summary>
        /// Loaded from SharedMST on the first RenderBackground call that has a Background, then
        /// reused for every later screenshot.
        /// </summary>
        private Material m_ShaderedMaterial;

        public BooksEngine LevelEngine;

        public GameObject KnihyWindow;
        public GameObject MoreSpinsWindows;
        public GameObject FinalWinWindow;

        public Image KnihyWindowImage;
        public Text WinCreditText;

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
        /// Does nothing when Background is unassigned, and in that case ListaBot and _BookSelector
        /// also stay visible.
        /// </summary>
        public virtual void RenderBackground()
        {
            if (Background != null)
            {
                // Each call creates a new sprite; only HideAll destroys it, together with its
                // texture.
                Background.sprite = ScreenshotHelper.TakeScreenshot(200, 2, 2);

                if (m_ShaderedMaterial == null)
                {
                    m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
                }
                Background.material = m_ShaderedMaterial;

                // The backdrop takes the inverse of the first scroll item's x scale and its
                // negated local position, so it cancels that item's transform. For example, an
                // item at scale 0.5 and position (100, 0) gives a backdrop at scale 2 and position
                // (-100, 0). When _ScrollItems is empty, the backdrop keeps its current transform.
                if (MainContext.Instance.CanvasScalerAdvanced._ScrollItems.Any())
                {
                    Background.transform.localScale = Vector3.one / MainContext.Instance.CanvasScalerAdvanced._ScrollItems[0].transform.localScale.x;
                    Background.transform.localPosition = MainContext.Instance.CanvasScalerAdvanced._ScrollItems[0].transform.localPosition * -1;
                }

                LevelEngine.ListaBot.gameObject.SetActive(false);
                LevelEngine._BookSelector.gameObject.SetActive(false);
            }
        }

        public void ShowKnihyWindow()
        {
            RenderBackground();

            gameObject.SetActive(true);
            KnihyWindow.SetActive(true);
            MoreSpinsWindows.SetActive(false);
            FinalWinWindow.SetActive(false);

            // Kniha is left out, so the drawn feature symbol is always one of the codes 1 to 9.
            List<int> symbols = new List<int> { BooksSymbols.Acko, BooksSymbols.Desina, BooksSymbols.Jecko, BooksSymbols.Kacko, BooksSymbols.Qcko, BooksSymbols.Scarabeus, BooksSymbols.Sfinga, BooksSymbols.Typek, BooksSymbols.Vtak };
            // Sorting by fresh Guids shuffles the list. The resulting order decides both the
            // flashing order and the stored feature symbol.
            symbols = symbols.OrderBy(x => System.Guid.NewGuid()).ToList();

            var seq = DOTween.Sequence();
            seq.SetId("BooksTweensId");
            // From() makes the panel fly in from world Y 800 to its placed position over 0.4 s.
            seq.Insert(0, KnihyWindow.transform.DOMoveY(800, 0.4f).From());

            // Symbol callbacks fire at 0.5 s, 0.7 s and so on up to 2.1 s for the nine symbols.
            // The loop leaves symbolsWait at 2.3 s, so completion fires at 3.1 s.
            float symbolsi = 0.2f;
            float symbolsWait = 0.5f;
            foreach (int symbol in symbols)
            {
                // Each callback captures its own copy of the symbol code.
                int symbol1 = symbol;
                System.Action cejc = () =>
                {
                    VylosujSymbol(symbol1);
                };
                seq.InsertCallback(symbolsWait, new TweenCallback(cejc));
                symbolsWait += symbolsi;
            }

            System.Action complete = () =>
            {
                ShowKnihyWindowComplete();
            };
            seq.InsertCallback(symbolsWait + 0.8f, new TweenCallback(complete));

            // This is set at once, before the sequence plays. It equals the last symbol flashed,
            // so the sprite left showing at completion matches the stored feature symbol.
            LevelEngine._featureSymbol = symbols.Last();
        }

        private void VylosujSymbol(int type)
        {
            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksAnimLosovanieSymbolu);
            SetType(type);
        }

        /// <summary>
        /// Codes 1 to 9 map to their sprites in BooksSymbols order. Any other value, Kniha (10)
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
            // A null sprite, whether passed in or left unassigned in the inspector, falls back to
            // EmptySprite.
            KnihyWindowImage.sprite = sprite != null ? sprite : EmptySprite;
        }

        void ShowKnihyWindowComplete()
        {
            LevelEngine.ShowKnihyWindowComplete();
        }

        public void ShowMoreSpinsWindow()
        {
            RenderBackground();

            gameObject.SetActive(true);
            KnihyWindow.SetActive(false);
            MoreSpinsWindows.SetActive(true);
            FinalWinWindow.SetActive(false);

            var seq = DOTween.Sequence();
            seq.SetId("BooksTweensId");
            seq.Insert(0, MoreSpinsWindows.transform.DOMoveY(800, 0.4f).From());
            // LevelEngine is told the panel finished 2.5 s after it starts sliding in.
            seq.InsertCallback(2.5f, new TweenCallback(ShowMoreSpinsWindowComplete));
        }

        void ShowMoreSpinsWindowComplete()
        {
            LevelEngine.ShowMoreSpinsWindowComplete();
        }

        public void ShowFinalWinWindow()
        {
            RenderBackground();

            gameObject.SetActive(true);  
            KnihyWindow.SetActive(false);
            MoreSpinsWindows.SetActive(false);
            FinalWinWindow.SetActive(true);

            var seq = DOTween.Sequence();
            seq.SetId("BooksTweensId");
            seq.Insert(0, FinalWinWindow.transform.DOMoveY(800, 0.4f).From());
            // The final-win panel stays up 3.5 s before LevelEngine is notified.
            seq.InsertCallback(3.5f, new TweenCallback(ShowFinalWinWindowComplete));
        }

        void ShowFinalWinWindowComplete()
        {
            LevelEngine.ShowFinalWinWindowComplete();
        }

        public void SetFinalWinCredit(int winCredit)
        {
            // Writes a literal dollar sign and the whole number with the current culture's group
            // separator. Under a comma culture, 1234567 gives "$1,234,567", and 0 gives "$0".
            WinCreditText.text = string.Format("${0:#,##0}", winCredit);
        }

        public void HideAll()
        {
            gameObject.SetActive(false);
            KnihyWindow.SetActive(false);
            MoreSpinsWindows.SetActive(false);
            FinalWinWindow.SetActive(false);

            LevelEngine.ListaBot.gameObject.SetActive(true);
            LevelEngine._BookSelector.gameObject.SetActive(true);

            // Frees the screenshot made by RenderBackground, destroying the texture before the
            // sprite that uses it. A second HideAll sees the destroyed sprite as null under
            // Unity's equality check and skips this block.
            if (Background != null && Background.sprite != null)
            {
                Destroy(Background.sprite.texture);
                Destroy(Background.sprite);
            }
        }
    }
}
