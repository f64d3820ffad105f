/*
 * Drives a single reel item that shows one symbol sprite and plays that symbol's win animation.
 * The item also carries JokerStrongWinLineVo, which holds the data for one winning line. The item
 * keeps its logical symbol in _type. SetType changes both _type and the sprite, while JokerSwitch
 * changes only the sprite, so a Joker can briefly show the symbol it stands in for. Animate builds
 * one DOTween sequence whose target is Image: it lights the item, shows the Ramcek frame in the
 * line colour, runs either the PLNKA X2 badge or an optional Joker shine and a scale pulse, plays
 * a sound, and ends by restoring the sprite of _type. StopAnimation kills that sequence and resets
 * every visual.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.model;
using Assets.External_Assets;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;

namespace Assets.Main.src.game.engines.jokerStrong
{
    [System.Serializable]
    public class JokerStrongValecItemScript : MonoBehaviour, IValecItemScript
    {
        /// <summary>
        /// Sprites set in the Inspector, one for each symbol code. SetType and JokerSwitch choose
        /// among them.
        /// </summary>
        public Sprite Symbol1Sprite;

        public Sprite Symbol2Sprite;

        public Sprite Symbol3Sprite;

        public Sprite Symbol4Sprite;

        public Sprite Symbol5Sprite;

        public Sprite Symbol6Sprite;

        public Sprite Symbol7Sprite;

        public Sprite ScatterSprite;

        public Sprite JokerSprite;

        public SpriteRenderer ImageRenderer;

        public GameObject Image;

        /// <summary>
        /// Frame shown around the item while its win plays. ShowRamcek tints it with the line
        /// colour.
        /// </summary>
        public GameObject Ramcek;

        /// <summary>
        /// The sequence from the latest Animate call. Its target is Image, so DOTween.Kill(Image)
        /// in StopAnimation stops it. Auto-kill is off, so the sequence is not killed when it
        /// finishes.
        /// </summary>
        Sequence _tweenSequence;

        public GameObject ShineAnimation;

        public GameObject WinX2;

        

        /// <summary>
        /// Logical symbol code. During Animate the sprite can differ from it, and
        /// JokerSwitch(_type) or SetType(_type) brings the two back in line.
        /// </summary>
        public int _type { get; set; }

        public bool _isStatic { get; set; }

        public GameObject Item { get; set; }

        void Awake ()
        {
            // Set in Awake so Item is valid before any Start runs and before other scripts call
            // in.
            Item = gameObject;
            _isStatic = false;
        }

        // Use this for initialization
        void Start()
        {
            ShineAnimation.SetActive(false);
        }

        public void SetIsStatic(bool isStatic)
        {
            _isStatic = isStatic;
            // A static item draws at sorting order 6, above the order 5 used by the other items.
            ImageRenderer.sortingOrder = _isStatic ? 6 : 5;
        }
    
        /// <summary>
        /// initParams is not read here. A code outside 1 to 9 stores the code and leaves the item
        /// with no sprite.
        /// </summary>
        public void SetType(int type, params object[] initParams)
        {
            _type = type;
            switch (type)
            {
                case JokerStrongSymbols.Symbol1:
                    {
                        ImageRenderer.sprite = Symbol1Sprite;
                        break;
                    }
                case JokerStrongSymbols.Symbol2:
                    {
                        ImageRenderer.sprite = Symbol2Sprite;
                        break;
                    }
                case JokerStrongSymbols.Symbol3:
                    {
                        ImageRenderer.sprite = Symbol3Sprite;
                        break;
                    }
                case JokerStrongSymbols.Symbol4:
                    {
                        ImageRenderer.sprite = Symbol4Sprite;
                        break;
                    }
                case JokerStrongSymbols.Symbol5:
                    {
                        ImageRenderer.sprite = Symbol5Sprite;
                        break;
                    }
                case JokerStrongSymbols.Symbol6:
                    {
                        ImageRenderer.sprite = Symbol6Sprite;
                        break;
                    }
                case JokerStrongSymbols.Symbol7:
                    {
                        ImageRenderer.sprite = Symbol7Sprite;
                        break;
                    }
                case JokerStrongSymbols.Scatter:
                    {
                        ImageRenderer.sprite = ScatterSprite;
                        break;
                    }
                case JokerStrongSymbols.Joker:
                    {
                        ImageRenderer.sprite = JokerSprite;
                        break;
                    }
                default:
                    {
                        ImageRenderer.sprite = null;
                        break;
                    }
            }
        }
        /// <summary>
        /// Uses the same code-to-sprite mapping as SetType but leaves _type unchanged. Animate
        /// relies on this to show a substitute symbol on a Joker and later switch back.
        /// </summary>
        void JokerSwitch(int type)
        {
            switch (type)
            {
                case JokerStrongSymbols.Symbol1:
                {
                    ImageRenderer.sprite = Symbol1Sprite;
                    break;
                }
                case JokerStrongSymbols.Symbol2:
                {
                    ImageRenderer.sprite = Symbol2Sprite;
                    break;
                }
                case JokerStrongSymbols.Symbol3:
                {
                    ImageRenderer.sprite = Symbol3Sprite;
                    break;
                }
                case JokerStrongSymbols.Symbol4:
                {
                    ImageRenderer.sprite = Symbol4Sprite;
                    break;
                }
                case JokerStrongSymbols.Symbol5:
                {
                    ImageRenderer.sprite = Symbol5Sprite;
                    break;
                }
                case JokerStrongSymbols.Symbol6:
                {
                    ImageRenderer.sprite = Symbol6Sprite;
                    break;
                }
                case JokerStrongSymbols.Symbol7:
                {
                    ImageRenderer.sprite = Symbol7Sprite;
                    break;
                }
                case JokerStrongSymbols.Scatter:
                {
                    ImageRenderer.sprite = ScatterSprite;
                    break;
                }
                case JokerStrongSymbols.Joker:
                {
                    ImageRenderer.sprite = JokerSprite;
                    break;
                }
                default:
                {
                    ImageRenderer.sprite = null;
                    break;
                }
            }
        }




        private void ShowRamcek(bool show, Color lineColor)
        {
            Ramcek.SetActive(show);
            Ramcek.GetComponent<SpriteRenderer>().color = lineColor;
        }

        /// <summary>
        /// type is the winning line's symbol, and itemOrder is this item's index among itemsCount
        /// items. Trace for an ordinary line with jokerCount 1, a Joker item and type Symbol7: the
        /// shine runs from 0 to 0.8 s, the sprite becomes Symbol7 at 0.8 s, the pulse starts at 0.9
        /// s and lasts 4.5 s, and the sprite returns to Joker at 5.4 s.
        /// </summary>
        public void Animate(int type, int itemOrder, int itemsCount, Color lineColor, int lineOrder, int lineNumber, int jokerCount)
        {
            _tweenSequence = DOTween.Sequence();
            _tweenSequence.target = Image;
            _tweenSequence.SetAutoKill(false);

            // Running insert time. Each step moves it forward, so later callbacks fall after the
            // earlier steps.
            float timeDelta = 0;
            _tweenSequence.InsertCallback(timeDelta, () => { SetIsDisabled(false); });
            _tweenSequence.InsertCallback(timeDelta, () => { ShowRamcek(true, lineColor);});
            // Four yoyo loops of 0.5 s give the 2.0 s before the badge hides. The extra 0.6 s puts
            // the final revert at 2.6 s.
            if (lineNumber == JokerStrongWinLineVo.LINE_NUMBER_PLNKA)
            {
                _tweenSequence.InsertCallback(timeDelta, () => { WinX2.SetActive(true); });
                _tweenSequence.InsertCallback(timeDelta, () => { PrehrajZvuk(type, itemOrder, itemsCount, lineOrder, lineNumber, jokerCount); });
                _tweenSequence.Insert(timeDelta, WinX2.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.5f).SetLoops(4, LoopType.Yoyo));
                timeDelta += 2.0f;
                _tweenSequence.InsertCallback(timeDelta, () => { WinX2.SetActive(false); });
                timeDelta += 0.6f;
            }
            else
            {
                // When a line holds Jokers, a Joker item shines for 0.8 s and then shows the
                // line's symbol 0.1 s before its pulse. Any other item waits the same 0.9 s, so
                // every item on the line starts pulsing together.
                if (jokerCount > 0)
                {
                    if (_type == JokerStrongSymbols.Joker)
                    {
                        _tweenSequence.InsertCallback(timeDelta, () => { ShineAnimation.SetActive(true); });
                        _tweenSequence.InsertCallback(timeDelta, () => { SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2ZelenyBar); });
                        timeDelta += 0.8f;
                        _tweenSequence.InsertCallback(timeDelta, () => { ShineAnimation.SetActive(false); });
                        _tweenSequence.InsertCallback(timeDelta, () => { JokerSwitch(type); });
                        
                        timeDelta += 0.1f;
                    }
                    else
                    {
                        timeDelta += 0.9f;
                    }
                }


                _tweenSequence.InsertCallback(timeDelta, () => { PrehrajZvuk(type,itemOrder,itemsCount,lineOrder,lineNumber,jokerCount); });
                float animTime = 0.5f;
                Vector3 animVector = new Vector3(1.2f, 1.2f, 1f);
                int loopsCount = 2;
                // Pulse lengths: the default is 0.5 s over 2 loops (0.25 s each). Symbol5 and
                // Symbol6 use 1.3 s over 4 loops (0.325 s each). Symbol7 uses 4.5 s over 8 loops
                // (0.5625 s each). Each loop count is even, so every yoyo ends at the starting
                // scale.
                if (type == JokerStrongSymbols.Symbol5 || type == JokerStrongSymbols.Symbol6)
                {
                    animTime += 0.8f;
                    loopsCount = 4;
                }
                if (type == JokerStrongSymbols.Symbol7)
                {
                    animTime += 4.0f;
                    loopsCount = 8;
                }
                _tweenSequence.Insert(timeDelta, Image.transform.DOScale(animVector, (animTime / loopsCount)).SetLoops(loopsCount, LoopType.Yoyo));
                timeDelta += animTime;
            }
            // Goes back to the sprite of _type, which undoes the JokerSwitch(type) done on a Joker
            // item.
            _tweenSequence.InsertCallback(timeDelta, () => { JokerSwitch(_type); });
            _tweenSequence.OnComplete(SequenceComplete);
        }

        /// <summary>
        /// Hides the shine once the whole sequence has finished playing.
        /// </summary>
        void SequenceComplete()
        {
           ShineAnimation.SetActive(false);
        }

        /// <summary>
        /// Plays only for the last item of a line (itemOrder == itemsCount - 1), so each line
        /// sounds once. A PLNKA line plays the X2 sound. Otherwise symbols 1 to 4 and Scatter share
        /// one sound, 5 and 6 share another, and 7 has its own. Joker and any other code play
        /// nothing.
        /// </summary>
        void PrehrajZvuk(int type, int itemOrder, int itemsCount, int lineOrder, int lineNumber, int jokerCount)
        {
            if (itemOrder == itemsCount - 1)
            {
                if (lineNumber == JokerStrongWinLineVo.LINE_NUMBER_PLNKA)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2WinX2);
                }
                else
                {
                    switch (type)
                    {
                        case JokerStrongSymbols.Symbol1 :
                            {
                                SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2CeresnaSPomarancSlivka);
                                break;
                            }
                        case JokerStrongSymbols.Symbol2:
                            {
                                SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2CeresnaSPomarancSlivka);
                                break;
                            }
                        case JokerStrongSymbols.Symbol3:
                            {
                                SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2CeresnaSPomarancSlivka);
                                break;
                            }
                        case JokerStrongSymbols.Symbol4:
                            {
                                SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2CeresnaSPomarancSlivka);
                                break;
                            }
                        case JokerStrongSymbols.Symbol5:
                            {
                                SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2BarHroznoZvonec);
                                break;
                            }
                        case JokerStrongSymbols.Symbol6:
                            {
                                SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2BarHroznoZvonec);
                                break;
                            }
                        case JokerStrongSymbols.Symbol7:
                            {
                                SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2Sedma);
                                break;
                            }
                        case JokerStrongSymbols.Scatter:
                            {
                                SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2CeresnaSPomarancSlivka);
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Fades the tint in 0.1 s. Animate calls this with false so a winning item shows at full
        /// colour.
        /// </summary>
        public void SetIsDisabled(bool isDisabled)
        {
            if (isDisabled)
            {
                ImageRenderer.DOColor(ColorDef.COLOR_DISABLED, 0.1f);
            }
            else
            {
                ImageRenderer.DOColor(ColorDef.COLOR_WHITE, 0.1f);
            }
        }

        /// <summary>
        /// Kills the tweens whose target is Image, which includes Animate's sequence and the tweens
        /// inside it. The false argument stops them where they are, so remaining callbacks and
        /// SequenceComplete are skipped; the lines below then reset scale, frame, badge and sprite
        /// by hand.
        /// </summary>
        public void StopAnimation()
        {
            ShineAnimation.SetActive(false);
            DOTween.Kill(Image, false);
            Image.transform.localScale = Vector3.one;
            ShowRamcek(false, Color.white);
            WinX2.SetActive(false);
            // Restores the sprite of _type, because the item may have been stopped while showing a
            // substitute symbol.
            SetType(_type);
            

        }

        void OnDisable()
        {

        }

        void OnEnable()
        {

        }


    }

    /// <summary>
    /// Data for one winning line. A negative _lineNumber marks a special win: PLNKA is −1, scatter
    /// −2 and joker −3. Animate compares against PLNKA. _items starts as an empty list, and
    /// _jokerIndex starts at −1.
    /// </summary>
    [System.Serializable]
    public class JokerStrongWinLineVo
    {
        public const int LINE_NUMBER_PLNKA = -1;

        public const int LINE_NUMBER_SCATTER = -2;

        public const int LINE_NUMBER_JOKER = -3;

        public int _lineNumber;
        public int _symbolType;
        public float _betWinMultiplier;
        public int _jokerCount;
        public List<JokerStrongValecItemScript> _items = new List<JokerStrongValecItemScript>();
        public int _jokerIndex = -1;



    }


}
