/*
 * Controls one symbol cell on a reel: it picks the cell's sprite for a symbol code and plays the
 * win highlight for that cell. SetType stores the code in _type and picks the normal or F variant
 * sprite. Animate builds a DOTween sequence targeted at Image. At time zero it tints the sprite
 * back to white, shows Ramcek in the line's colour and, for the last cell of the line only, plays
 * the win sound, while Image pulses in scale. The sequence is not auto-killed, and StopAnimation
 * kills it and resets scale and Ramcek.
 */
using UnityEngine;
using DG.Tweening;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;

namespace Assets.Main.src.game.engines.books
{
    public class BooksValecItemScript : MonoBehaviour
    {
        /// <summary>
        /// Holds the last code passed to SetType. It is stored even when the code matches no case
        /// and the sprite is left unchanged.
        /// </summary>
        public int _type;

        /// <summary>
        /// Each symbol has a normal sprite and an F variant used when SetType gets isFeatureSymbol
        /// true; Kniha has only one sprite.
        /// </summary>
        public Sprite AckoSprite;
        public Sprite AckoSpriteF;
        public Sprite KackoSprite;
        public Sprite KackoSpriteF;
        public Sprite QckoSprite;
        public Sprite QckoSpriteF;
        public Sprite JeckoSprite;
        public Sprite JeckoSpriteF;
        public Sprite DesinaSprite;
        public Sprite DesinaSpriteF;
        public Sprite VtakSprite;
        public Sprite VtakSpriteF;
        public Sprite ScarabeusSprite;
        public Sprite ScarabeusSpriteF;
        public Sprite TypekSprite;
        public Sprite TypekSpriteF;
        public Sprite SfingaSprite;
        public Sprite SfingaSpriteF;
        public Sprite KnihaSprite;

        public SpriteRenderer ImageRenderer;
        public GameObject Image;
        public GameObject Ramcek;

        /// <summary>
        /// Holds the most recent sequence from Animate; each call replaces the reference with a new
        /// sequence.
        /// </summary>
        Sequence _tweenSequence;

        void Start()
        {

        }

        /// <summary>
        /// Kniha ignores isFeatureSymbol and always gets KnihaSprite. A code matching no case, for
        /// example 0, keeps whatever sprite the renderer already showed. There is no fallback here,
        /// so an unassigned sprite field sets the renderer's sprite to null.
        /// </summary>
        public void SetType(int type, bool isFeatureSymbol = false)
        {
            _type = type;
            switch (type)
            {
                case BooksSymbols.Acko:
                    {
                        ImageRenderer.sprite = isFeatureSymbol ? AckoSpriteF : AckoSprite;
                        break;
                    }
                case BooksSymbols.Kacko:
                    {
                        ImageRenderer.sprite = isFeatureSymbol ? KackoSpriteF : KackoSprite;
                        break;
                    }
                case BooksSymbols.Qcko:
                    {
                        ImageRenderer.sprite = isFeatureSymbol ? QckoSpriteF : QckoSprite;
                        break;
                    }
                case BooksSymbols.Jecko:
                    {
                        ImageRenderer.sprite = isFeatureSymbol ? JeckoSpriteF : JeckoSprite;
                        break;
                    }
                case BooksSymbols.Desina:
                    {
                        ImageRenderer.sprite = isFeatureSymbol ? DesinaSpriteF : DesinaSprite;
                        break;
                    }
                case BooksSymbols.Vtak:
                    {
                        ImageRenderer.sprite = isFeatureSymbol ? VtakSpriteF : VtakSprite;
                        break;
                    }
                case BooksSymbols.Scarabeus:
                    {
                        ImageRenderer.sprite = isFeatureSymbol ? ScarabeusSpriteF : ScarabeusSprite;
                        break;
                    }
                case BooksSymbols.Typek:
                    {
                        ImageRenderer.sprite = isFeatureSymbol ? TypekSpriteF : TypekSprite;
                        break;
                    }
                case BooksSymbols.Sfinga:
                    {
                        ImageRenderer.sprite = isFeatureSymbol ? SfingaSpriteF : SfingaSprite;
                        break;
                    }
                case BooksSymbols.Kniha:
                    {
                        ImageRenderer.sprite = KnihaSprite;
                        break;
                    }
            }
        }

        /// <summary>
        /// Hiding still writes the colour, which is why StopAnimation passes white.
        /// </summary>
        void ShowRamcek(bool show, Color lineColor)
        {
            Ramcek.SetActive(show);
            Ramcek.GetComponent<SpriteRenderer>().color = lineColor;
        }

        /// <summary>
        /// type and isFeatureWin only choose the sound; this method never changes the sprite. Only
        /// the cell whose itemOrder equals itemsCount - 1 plays a sound.
        /// </summary>
        public void Animate(int type, int itemOrder, int itemsCount, Color lineColor, bool isFeatureWin)
        {
            _tweenSequence = DOTween.Sequence();
            _tweenSequence.target = Image;
            // The sequence stays alive after it finishes until something kills it by target, such
            // as StopAnimation.
            _tweenSequence.SetAutoKill(false);

            float time = 0;

            System.Action cejc;

            // All three callbacks sit at time 0, so they run in insertion order as soon as the
            // sequence starts.
            cejc = () =>
            {
                SetIsDisabled(false);
            };
            _tweenSequence.InsertCallback(time, new TweenCallback(cejc));

            cejc = () =>
            {
                ShowRamcek(true, lineColor);
            };
            _tweenSequence.InsertCallback(time, new TweenCallback(cejc));

            cejc = () =>
            {
                PrehrajZvuk(type, itemOrder, itemsCount, isFeatureWin);
            };
            _tweenSequence.InsertCallback(time, new TweenCallback(cejc));
            // The half-pulse length grows with the line at 0.2 s per cell, so 3 cells take 0.6 s
            // to reach 1.2 scale.
            float timeDeley = itemsCount * 0.1f * 2;
            // Two Yoyo loops grow to 1.2 and then shrink back to the starting scale. The whole
            // pulse lasts twice timeDeley, which is 1.2 s for 3 cells.
            _tweenSequence.Insert(time, Image.transform.DOScale(new Vector3(1.2f, 1.2f, 1.0f), timeDeley).SetLoops(2, LoopType.Yoyo));
            time += timeDeley;

            _tweenSequence.OnComplete(new TweenCallback(SequenceComplete));
        }

        void SequenceComplete()
        {

        }

        /// <summary>
        /// Only the last cell of a line plays a sound, so each line sounds once however many cells
        /// animate. Feature wins pick a sound by count alone; other wins pick by count and symbol
        /// group. Counts other than 2 to 5 play nothing.
        /// </summary>
        void PrehrajZvuk(int type, int itemOrder, int itemsCount, bool isFeatureWin)
        {
            if (itemOrder == itemsCount - 1)
            {
                if (isFeatureWin)
                {
                    if (itemsCount == 2)
                    {
                        SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksAnimFeatureWin2);
                    }
                    else if (itemsCount == 3)
                    {
                        SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksAnimFeatureWin3);
                    }
                    else if (itemsCount == 4)
                    {
                        SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksAnimFeatureWin4);
                    }
                    else if (itemsCount == 5)
                    {
                        SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksAnimFeatureWin5);
                    }
                }
                else
                {
                    // With two cells, only Sfinga, Scarabeus, Vtak and Typek have a sound; every
                    // other symbol is silent.
                    if (itemsCount == 2)
                    {
                        if (type == BooksSymbols.Sfinga || type == BooksSymbols.Scarabeus || type == BooksSymbols.Vtak)
                        {
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksSfingyChrobaciVtaci2);
                        }
                        else if (type == BooksSymbols.Typek)
                        {
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksPajac2);
                        }
                    }
                    else if (itemsCount == 3)
                    {
                        // Desina, Jecko, Qcko, Kacko and Acko share one sound for each count from
                        // 3 to 5.
                        if (type == BooksSymbols.Desina || type == BooksSymbols.Jecko || type == BooksSymbols.Qcko || type == BooksSymbols.Kacko || type == BooksSymbols.Acko)
                        {
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.Books10JQKA3);
                        }
                        else if (type == BooksSymbols.Sfinga || type == BooksSymbols.Scarabeus || type == BooksSymbols.Vtak)
                        {
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksSfingyChrobaciVtaci3);
                        }
                        else if (type == BooksSymbols.Typek)
                        {
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksPajac3);
                        }
                        else if (type == BooksSymbols.Kniha)
                        {
                            // Kniha uses this same sound for 3, 4 and 5 cells.
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksKnihyUniverzal345);
                        }
                    }
                    else if (itemsCount == 4)
                    {
                        if (type == BooksSymbols.Desina || type == BooksSymbols.Jecko || type == BooksSymbols.Qcko || type == BooksSymbols.Kacko || type == BooksSymbols.Acko)
                        {
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.Books10JQKA4);
                        }
                        else if (type == BooksSymbols.Sfinga || type == BooksSymbols.Scarabeus || type == BooksSymbols.Vtak)
                        {
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksSfingyChrobaciVtaci4);
                        }
                        else if (type == BooksSymbols.Typek)
                        {
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksPajac4);
                        }
                        else if (type == BooksSymbols.Kniha)
                        {
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksKnihyUniverzal345);
                        }
                    }
                    else if (itemsCount == 5)
                    {
                        if (type == BooksSymbols.Desina || type == BooksSymbols.Jecko || type == BooksSymbols.Qcko || type == BooksSymbols.Kacko || type == BooksSymbols.Acko)
                        {
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.Books10JQKA5);
                        }
                        else if (type == BooksSymbols.Sfinga || type == BooksSymbols.Scarabeus || type == BooksSymbols.Vtak)
                        {
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksSfingyChrobaciVtaci5);
                        }
                        else if (type == BooksSymbols.Typek)
                        {
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksPajac5);
                        }
                        else if (type == BooksSymbols.Kniha)
                        {
                            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.BooksKnihyUniverzal345);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fades the sprite colour over 0.1 s. Animate calls this with false, so a dimmed cell
        /// returns to white when its line animates.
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

        public void StopAnimation()
        {
            // Kills tweens whose target is Image, including the Animate sequence, without
            // completing them. The scale is then reset by hand because a killed tween leaves it
            // mid-pulse. Colour tweens from SetIsDisabled target ImageRenderer and are not stopped
            // here.
            DOTween.Kill(Image, false);
            Image.transform.localScale = Vector3.one;
            ShowRamcek(false, Color.white);
        }

        void OnDisable()
        {

        }

        void OnEnable()
        {

        }
    }
}
