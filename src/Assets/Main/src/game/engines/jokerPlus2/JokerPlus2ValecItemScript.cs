using UnityEngine;
using DG.Tweening;
using Assets.Main.src.app.model;
using Assets.Main.src.app.components;

namespace Assets.Main.src.game.engines.jokerPlus2
{
    /// <summary>
    /// A single reel cell. Types 1..8 are the symbols and 9 is the joker. It shows its symbol
    /// sprite and plays the win-line highlight; a joker on a line shows the symbol it stands for.
    /// </summary>
    public class JokerPlus2ValecItemScript : MonoBehaviour, IValecItemScript
    {
        public Sprite Symbol1Sprite;

        public Sprite Symbol2Sprite;

        public Sprite Symbol3Sprite;

        public Sprite Symbol4Sprite;

        public Sprite Symbol5Sprite;

        public Sprite Symbol6Sprite;

        public Sprite Symbol7Sprite;

        public Sprite Symbol8Sprite;

        public Sprite JokerSprite;

        public SpriteRenderer ImageRenderer;

        public GameObject Image;

        public GameObject Ramcek;

        public GameObject ShineAnimation;

        public GameObject WinX2;

        Sequence _tweenSequence;

        /// <summary>
        /// The logical symbol of the cell. JokerSwitch only changes the sprite, so a joker keeps
        /// type 9 while it shows a substitute.
        /// </summary>
        public int _type { get; set; }

        public bool _isStatic { get; set; }

        public GameObject Item { get; set; }

        void Awake()
        {
            // ValecScript reads Item right after the pool creates the cell.
            Item = gameObject;
            _isStatic = false;
        }

        void Start()
        {
            ShineAnimation.SetActive(false);
        }

        public void SetIsStatic(bool isStatic)
        {
            _isStatic = isStatic;
            ImageRenderer.sortingOrder = _isStatic ? 6 : 5;
        }

        /// <summary>
        /// Sets the logical type and its sprite; initParams is not read.
        /// </summary>
        public void SetType(int type, params object[] initParams)
        {
            _type = type;
            JokerSwitch(type);
        }

        /// <summary>
        /// Changes only the sprite. An unknown id clears it.
        /// </summary>
        void JokerSwitch(int type)
        {
            switch (type)
            {
                case 1: ImageRenderer.sprite = Symbol1Sprite; break;
                case 2: ImageRenderer.sprite = Symbol2Sprite; break;
                case 3: ImageRenderer.sprite = Symbol3Sprite; break;
                case 4: ImageRenderer.sprite = Symbol4Sprite; break;
                case 5: ImageRenderer.sprite = Symbol5Sprite; break;
                case 6: ImageRenderer.sprite = Symbol6Sprite; break;
                case 7: ImageRenderer.sprite = Symbol7Sprite; break;
                case 8: ImageRenderer.sprite = Symbol8Sprite; break;
                case 9: ImageRenderer.sprite = JokerSprite; break;
                default: ImageRenderer.sprite = null; break;
            }
        }

        private void ShowRamcek(bool show, Color lineColor)
        {
            Ramcek.SetActive(show);
            Ramcek.GetComponent<SpriteRenderer>().color = lineColor;
        }

        /// <summary>
        /// Builds this cell's part of one win entry. The lengths fit the engine's budget per entry:
        /// the full screen (line -1) shows the x27 badge for 2 s; a joker on the line adds 0.9 s
        /// (a joker cell shines, then shows the line's symbol); the pulse lasts 0.5 s, 1.3 s for
        /// symbols 5..7 and 4.5 s for symbol 8. The sequence lives until StopAnimation kills it by
        /// its Image target.
        /// </summary>
        public void Animate(int symbolType, int itemOrder, int itemsCount, Color lineColor, int lineOrder, int lineNumber, int jokerCount)
        {
            _tweenSequence = DOTween.Sequence();
            _tweenSequence.target = Image;
            _tweenSequence.SetAutoKill(false);

            float timeDelta = 0;
            _tweenSequence.InsertCallback(timeDelta, () => { SetIsDisabled(false); });
            _tweenSequence.InsertCallback(timeDelta, () => { ShowRamcek(true, lineColor); });

            if (lineNumber == -1)
            {
                _tweenSequence.InsertCallback(timeDelta, () => { WinX2.SetActive(true); });
                _tweenSequence.InsertCallback(timeDelta, () => { PrehrajZvuk(symbolType, itemOrder, itemsCount, lineNumber); });
                _tweenSequence.Insert(timeDelta, WinX2.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.5f).SetLoops(4, LoopType.Yoyo));
                timeDelta += 2.0f;
                _tweenSequence.InsertCallback(timeDelta, () => { WinX2.SetActive(false); });
            }
            else
            {
                if (jokerCount > 0)
                {
                    if (_type == 9)
                    {
                        _tweenSequence.InsertCallback(timeDelta, () => { ShineAnimation.SetActive(true); });
                        _tweenSequence.InsertCallback(timeDelta, () => { SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2ZelenyBar); });
                        timeDelta += 0.8f;
                        _tweenSequence.InsertCallback(timeDelta, () => { ShineAnimation.SetActive(false); });
                        _tweenSequence.InsertCallback(timeDelta, () => { JokerSwitch(symbolType); });
                        timeDelta += 0.1f;
                    }
                    else
                    {
                        timeDelta += 0.9f;
                    }
                }

                _tweenSequence.InsertCallback(timeDelta, () => { PrehrajZvuk(symbolType, itemOrder, itemsCount, lineNumber); });
                float animTime = 0.5f;
                int loopsCount = 2;
                if (symbolType == 5 || symbolType == 6 || symbolType == 7)
                {
                    animTime += 0.8f;
                    loopsCount = 4;
                }
                if (symbolType == 8)
                {
                    animTime += 4.0f;
                    loopsCount = 8;
                }
                _tweenSequence.Insert(timeDelta, Image.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), animTime / loopsCount).SetLoops(loopsCount, LoopType.Yoyo));
                timeDelta += animTime;
            }
            // Shows the cell's own type again, turning a substituting joker back into a joker.
            _tweenSequence.InsertCallback(timeDelta, () => { JokerSwitch(_type); });
            _tweenSequence.OnComplete(SequenceComplete);
        }

        void SequenceComplete()
        {
            ShineAnimation.SetActive(false);
        }

        /// <summary>
        /// Only the last cell of an entry plays its sound, so one entry gives one sound.
        /// </summary>
        void PrehrajZvuk(int symbolType, int itemOrder, int itemsCount, int lineNumber)
        {
            if (itemOrder != itemsCount - 1)
            {
                return;
            }

            if (lineNumber == -1)
            {
                SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2WinX2);
            }
            else if (symbolType >= 1 && symbolType <= 4)
            {
                SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2CeresnaSPomarancSlivka);
            }
            else if (symbolType >= 5 && symbolType <= 7)
            {
                SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2BarHroznoZvonec);
            }
            else if (symbolType == 8)
            {
                SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2Sedma);
            }
        }

        public void SetIsDisabled(bool isDisabled)
        {
            ImageRenderer.DOColor(isDisabled ? ColorDef.COLOR_DISABLED : ColorDef.COLOR_WHITE, 0.1f);
        }

        /// <summary>
        /// Kills the tweens targeted at Image, the Animate sequence among them, then resets scale,
        /// frame, badge and shine and redraws the cell's own symbol.
        /// </summary>
        public void StopAnimation()
        {
            DOTween.Kill(Image, false);
            Image.transform.localScale = Vector3.one;
            ShineAnimation.SetActive(false);
            ShowRamcek(false, Color.white);
            WinX2.SetActive(false);
            WinX2.transform.localScale = Vector3.one;
            SetType(_type);
        }
    }
}
