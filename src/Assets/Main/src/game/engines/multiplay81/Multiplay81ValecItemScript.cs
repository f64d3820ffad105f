/*
 * Drives one symbol cell on a reel: SetType picks its sprite, and Animate plays the cell's win
 * presentation as one DOTween sequence. The sequence lights the cells one after another. If a
 * joker multiplier above 1 applies, it then redraws a joker as the line's symbol and pulses a
 * multiplier badge, and finally it lets the last cell of the line play the win sound. The sequence
 * is targeted at MultiplierImage, so StopAnimation can kill it through that object and then reset
 * the badge, frame and sprite from the stored type. Call SetType before Animate, since joker
 * replacement and the reset both read _type.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using UnityEngine;
using DG.Tweening;

namespace Assets.Main.src.game.engines.multiplay81
{
    public class Multiplay81ValecItemScript : MonoBehaviour
    {
        #region declarate variables
        /// <summary>
        /// Symbol code last given to SetType; StopAnimation restores the sprite from it, and
        /// NahradJokera checks it to see whether this cell holds a joker.
        /// </summary>
        public int _type;

        public Sprite CeresnaSprite;
        public Sprite CitronSprite;
        public Sprite PomarancSprite;
        public Sprite SlivkaSprite;
        public Sprite HroznoSprite;
        public Sprite MelonSprite;
        public Sprite SedmaSprite;
        public Sprite JokerSprite;
        public Sprite Multi2XSprite;
        public Sprite Multi4XSprite;
        public Sprite Multi8XSprite;

        public SpriteRenderer ImageRenderer;
        public SpriteRenderer MultiplierImageRenderer;

        public GameObject Image;
        public GameObject MultiplierImage;
        public GameObject Ramcek;

        /// <summary>
        /// Reassigned on each Animate call; StopAnimation stops the sequence through its target,
        /// MultiplierImage, not through this field.
        /// </summary>
        Sequence _tweenSequence;
        #endregion

        #region unity calls
        void Start()
        {
        }
        #endregion

        #region functions
        /// <summary>
        /// Stores the code even when it matches no case; an unknown code leaves the current sprite
        /// in place.
        /// </summary>
        public void SetType(int type)
        {
            _type = type;

            switch (type)
            {
                case Multiplay81Symbols.Ceresna:
                    ImageRenderer.sprite = CeresnaSprite;
                    break;
                case Multiplay81Symbols.Citron:
                    ImageRenderer.sprite = CitronSprite;
                    break;
                case Multiplay81Symbols.Pomaranc:
                    ImageRenderer.sprite = PomarancSprite;
                    break;
                case Multiplay81Symbols.Slivka:
                    ImageRenderer.sprite = SlivkaSprite;
                    break;
                case Multiplay81Symbols.Hrozno:
                    ImageRenderer.sprite = HroznoSprite;
                    break;
                case Multiplay81Symbols.Melon:
                    ImageRenderer.sprite = MelonSprite;
                    break;
                case Multiplay81Symbols.Sedma:
                    ImageRenderer.sprite = SedmaSprite;
                    break;
                case Multiplay81Symbols.Joker:
                    ImageRenderer.sprite = JokerSprite;
                    break;
            }
        }

        /// <summary>
        /// type is the symbol drawn in place of a joker and used to pick the sound; itemOrder is
        /// this cell's index on the line and itemsCount the line length.
        /// </summary>
        public void Animate(int type, int jokerMultiplier, int itemOrder, int itemsCount)
        {
            _tweenSequence = DOTween.Sequence();
            _tweenSequence.target = MultiplierImage;

            // Cells light up 0.2 s apart in line order, so cell 0 lights at 0 s and cell 2 at 0.4
            // s.
            float timer = itemOrder * 0.2f;

            _tweenSequence.InsertCallback(timer, () =>
            {
                SetIsDisabled(false);
            });

            _tweenSequence.InsertCallback(timer, () =>
            {
                Ramcek.SetActive(true);
            });

            _tweenSequence.InsertCallback(timer, () =>
            {
                SoundManager.PlaySFX(SoundModel.Instance.Multiplay81AnimGrid);
            });

            // Every cell waits until the whole line has lit, plus 0.2 s; for 3 cells that is 0.6 +
            // 0.2 = 0.8 s, the same moment on each cell.
            timer = itemsCount * 0.2f;
            timer += 0.2f;

            if (jokerMultiplier > 1)
            {
                _tweenSequence.InsertCallback(timer, () =>
                {
                    NahradJokera(type);
                });

                timer += 0.1f;

                _tweenSequence.InsertCallback(timer, () =>
                {
                    ZobrazMultiplier(jokerMultiplier);
                });

                _tweenSequence.InsertCallback(timer, () =>
                {
                    SoundManager.PlaySFX(SoundModel.Instance.MultiplayJokerMultipleAnim);
                });

                timer += 0.2f;
                // The badge grows to 1.1 and back in two 0.6 s loops, so it runs 1.2 s; with 3
                // cells it spans 1.1 s to 2.3 s.
                _tweenSequence.Insert(timer, MultiplierImage.transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.6f).SetLoops(2, LoopType.Yoyo));

                // This leaves the timer 0.2 s past the pulse's end, so with 3 cells the sound
                // callback lands at 2.5 s instead of 0.8 s.
                timer += 1.4f;
            }

            _tweenSequence.InsertCallback(timer, () =>
            {
                PrehrajZvuk(type, itemOrder, itemsCount);
            });
        }

        /// <summary>
        /// Only the last cell of the line plays a sound, so a line triggers it once. Lines of 3 or
        /// 4 cells get their own sounds, grouped by symbol, while a Joker type or any other length
        /// plays nothing.
        /// </summary>
        void PrehrajZvuk(int type, int itemOrder, int itemsCount)
        {
            if (itemOrder == (itemsCount - 1))
            {
                if (itemsCount == 3)
                {
                    if (type == Multiplay81Symbols.Slivka || type == Multiplay81Symbols.Pomaranc || type == Multiplay81Symbols.Ceresna || type == Multiplay81Symbols.Citron)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.MultiplaySlivkyPomaranceCitronCeresna3);
                    }
                    else if (type == Multiplay81Symbols.Melon || type == Multiplay81Symbols.Hrozno)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.MultiplayMelonHrozno3);
                    }
                    else if (type == Multiplay81Symbols.Sedma)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.MultiplaySedma3);
                    }
                }
                else if (itemsCount == 4)
                {
                    if (type == Multiplay81Symbols.Slivka || type == Multiplay81Symbols.Pomaranc || type == Multiplay81Symbols.Ceresna || type == Multiplay81Symbols.Citron)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.MultiplaySlivkyPomaranceCitronCeresna4);
                    }
                    else if (type == Multiplay81Symbols.Melon || type == Multiplay81Symbols.Hrozno)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.MultiplayMelonHrozno4);
                    }
                    else if (type == Multiplay81Symbols.Sedma)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.MultiplaySedma4);
                    }
                }
            }
        }

        /// <summary>
        /// 1 hides the badge, and 2, 4 and 8 show the matching sprite; any other value leaves the
        /// badge as it was.
        /// </summary>
        void ZobrazMultiplier(int jokerMultiplier)
        {
            switch (jokerMultiplier)
            {
                case 1:
                    MultiplierImage.SetActive(false);
                    break;

                case 2:
                    MultiplierImage.SetActive(true);
                    MultiplierImageRenderer.sprite = Multi2XSprite;
                    break;
                case 4:
                    MultiplierImage.SetActive(true);
                    MultiplierImageRenderer.sprite = Multi4XSprite;
                    break;
                case 8:
                    MultiplierImage.SetActive(true);
                    MultiplierImageRenderer.sprite = Multi8XSprite;
                    break;
            }
        }

        /// <summary>
        /// Redraws only a cell whose stored type is Joker, and only its sprite; _type stays Joker,
        /// so the SetType call in StopAnimation brings the joker sprite back.
        /// </summary>
        void NahradJokera(int type)
        {
            if (_type == Multiplay81Symbols.Joker)
            {
                switch (type)
                {
                    case Multiplay81Symbols.Ceresna:
                        ImageRenderer.sprite = CeresnaSprite;
                        break;
                    case Multiplay81Symbols.Citron:
                        ImageRenderer.sprite = CitronSprite;
                        break;
                    case Multiplay81Symbols.Pomaranc:
                        ImageRenderer.sprite = PomarancSprite;
                        break;
                    case Multiplay81Symbols.Slivka:
                        ImageRenderer.sprite = SlivkaSprite;
                        break;
                    case Multiplay81Symbols.Hrozno:
                        ImageRenderer.sprite = HroznoSprite;
                        break;
                    case Multiplay81Symbols.Melon:
                        ImageRenderer.sprite = MelonSprite;
                        break;
                    case Multiplay81Symbols.Sedma:
                        ImageRenderer.sprite = SedmaSprite;
                        break;
                    case Multiplay81Symbols.Joker:
                        ImageRenderer.sprite = JokerSprite;
                        break;
                }
            }
        }

        public void StopAnimation()
        {
            // Kills the Animate sequence, with its pending callbacks and scale pulse, because the
            // sequence's target is this object.
            DOTween.Kill(MultiplierImage);

            MultiplierImage.SetActive(false);
            MultiplierImage.transform.localScale = Vector3.one;

            Ramcek.SetActive(false);

            SetType(_type);
        }

        /// <summary>
        /// Fades the symbol's colour over 0.1 s to the disabled or the white colour; Animate calls
        /// it with false to brighten each cell as it lights.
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
        #endregion
    }
}
