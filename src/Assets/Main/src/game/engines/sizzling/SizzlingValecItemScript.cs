/*
 * Controls how one reel item looks: SetType picks the sprite for a symbol code, Animate builds a
 * DOTween sequence that highlights the item as part of a winning line, and StopAnimation undoes
 * that highlight. The sequence's callbacks all fire at its start: they restore the item's color,
 * show the Ramcek frame in the line color, play a sound for the last item of the line only, swap a
 * Joker's sprite to the winning symbol and start the fire or star effect, while a scale pulse runs
 * alongside. StopAnimation kills tweens by the Image target, which is why Animate sets the
 * sequence's target to Image.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.game.engines.sizzling;
using DG.Tweening;
using UnityEngine;

namespace Assets.Main.src.game.engines.sizzling
{
    public class SizzlingValecItemScript : MonoBehaviour
    {
        /// <summary>
        /// The item's own symbol code from SetType; Animate checks it for Joker, and StopAnimation
        /// reapplies it to bring back a Joker's sprite after NahradJokerov replaced it.
        /// </summary>
        public int _type;

        public Sprite CitronSprite;
        public Sprite PomarancSprite;
        public Sprite CeresnaSprite;
        public Sprite MelonSprite;
        public Sprite HroznoSprite;
        public Sprite SlivkaSprite;
        public Sprite SedmaSprite;
        public Sprite JokerSprite;
        /// <summary>
        /// Used for code 9, Scatter.
        /// </summary>
        public Sprite HviezdaSprite;

        public SpriteRenderer ImageRenderer;
        public GameObject Image;
        public GameObject Ramcek;

        /// <summary>
        /// Auto-kill is turned off in Animate, so the sequence stays alive after it completes until
        /// StopAnimation kills it through its Image target.
        /// </summary>
        private Sequence _tweenSequence;

        //existing GameObject on scene which holds component FireSpriteSheet
        public FireSpriteSheet Fire;

        void Start()
        {
            // Fire starts disabled and is only turned on by ShowSpecialEffect.
            Fire.enabled = false;
        }

        /// <summary>
        /// A code outside 1 to 9 is still stored in _type but leaves the current sprite unchanged.
        /// </summary>
        public void SetType( int type )
        {
            _type = type;

            switch( type )
            {
                case 1:
                    ImageRenderer.sprite = CitronSprite;
                    break;
                case 2:
                    ImageRenderer.sprite = PomarancSprite;
                    break;
                case 3:
                    ImageRenderer.sprite = CeresnaSprite;
                    break;
                case 4:
                    ImageRenderer.sprite = MelonSprite;
                    break;
                case 5:
                    ImageRenderer.sprite = HroznoSprite;
                    break;
                case 6:
                    ImageRenderer.sprite = SlivkaSprite;
                    break;
                case 7:
                    ImageRenderer.sprite = SedmaSprite;
                    break;
                case 8:
                    ImageRenderer.sprite = JokerSprite;
                    break;
                case 9:
                    ImageRenderer.sprite = HviezdaSprite;
                    break;
            }
        }

        /// <summary>
        /// The tint is set even when hiding, so StopAnimation passes white to reset it.
        /// </summary>
        private void ShowRamcek( bool show, Color lineColor )
        {
            Ramcek.SetActive( show );
            Ramcek.GetComponent<SpriteRenderer>().color = lineColor;
        }

        /// <summary>
        /// type is the winning line's symbol, which differs from _type when this item is a Joker;
        /// itemOrder and itemsCount place this item within the line.
        /// </summary>
        public void Animate( int type, int itemOrder, int itemsCount, Color lineColor )
        {
            _tweenSequence = DOTween.Sequence();
            _tweenSequence.target = Image;
            _tweenSequence.SetAutoKill( false );

            //reset the item visibility before the animation is started
            float start = 0f;
            _tweenSequence.InsertCallback( start, () =>
            {
                SetIsDisabled( false );
            } );

            // delka is still 0 here, so every callback below sits at time 0 and they fire together
            // on the sequence's first update, in the order they were inserted.
            float delka = 0f;

            _tweenSequence.InsertCallback( start + delka, () =>
            {
                ShowRamcek( true, lineColor  );
            } );

            _tweenSequence.InsertCallback( start + delka, () =>
            {
                PrehrajZvuk( type, itemOrder, itemsCount );
            } );

            // _type is read when Animate runs, not when the callback fires.
            if( _type == SizzlingSymbols.Joker )
            {
                _tweenSequence.InsertCallback( start + delka, () =>
                {
                    NahradJokerov( type );
                } );
            }

            _tweenSequence.InsertCallback( start + delka, () =>
            {
                ShowSpecialEffect( type );
            } );

            // Each half of the pulse lasts itemsCount × 0.2 seconds: for 3 items delka becomes
            // 0.6, and with 2 Yoyo loops the image grows to 1.2 and shrinks back over 1.2 seconds
            // in total.
            delka += itemsCount * 0.1f * 2f;
            _tweenSequence.Insert( start, Image.transform.DOScale( new Vector3( 1.2f, 1.2f, 1f), delka ).SetLoops( 2, LoopType.Yoyo ) );

            delka += start;
            _tweenSequence.OnComplete( SequenceComplete );
        }

        private void SequenceComplete()
        {
        }

        /// <summary>
        /// Only the last item (itemOrder == itemsCount − 1) plays, giving one sound per line. For 2
        /// items one sound serves every symbol; for 3 to 5 items the symbol picks one of three
        /// groups. Joker belongs to no group, so a Joker line of 3 to 5 items stays silent, as do
        /// counts outside 2 to 5.
        /// </summary>
        private void PrehrajZvuk( int type, int itemOrder, int itemsCount )
        {
            if( itemOrder == itemsCount - 1 )
            {
                if( itemsCount == 2 )
                    SoundManager.PlaySFX( SoundModel.Instance.SizzlingAnimCeresne2, false );
                else if( itemsCount == 3 )
                {
                    if( type == SizzlingSymbols.Ceresna || type == SizzlingSymbols.Citron || type == SizzlingSymbols.Slivka || type == SizzlingSymbols.Pomaranc || type == SizzlingSymbols.Scatter )
                        SoundManager.PlaySFX( SoundModel.Instance.SizzlingAnimCeresne3, false );
                    else if( type == SizzlingSymbols.Melon || type == SizzlingSymbols.Hrozno )
                        SoundManager.PlaySFX( SoundModel.Instance.SizzlingAnimMelon3, false );
                    else if( type == SizzlingSymbols.Sedma )
                        SoundManager.PlaySFX( SoundModel.Instance.SizzlingAnimSedma3, false );
                }
                else if( itemsCount == 4 )
                {
                    if( type == SizzlingSymbols.Ceresna || type == SizzlingSymbols.Citron || type == SizzlingSymbols.Slivka || type == SizzlingSymbols.Pomaranc || type == SizzlingSymbols.Scatter )
                        SoundManager.PlaySFX( SoundModel.Instance.SizzlingAnimCeresne4, false );
                    else if( type == SizzlingSymbols.Melon || type == SizzlingSymbols.Hrozno )
                        SoundManager.PlaySFX( SoundModel.Instance.SizzlingAnimMelon4, false );
                    else if( type == SizzlingSymbols.Sedma )
                        SoundManager.PlaySFX( SoundModel.Instance.SizzlingAnimSedma4, false );
                }
                else if( itemsCount == 5 )
                {
                    if( type == SizzlingSymbols.Ceresna || type == SizzlingSymbols.Citron || type == SizzlingSymbols.Slivka || type == SizzlingSymbols.Pomaranc || type == SizzlingSymbols.Scatter )
                        SoundManager.PlaySFX( SoundModel.Instance.SizzlingAnimCeresne5, false );
                    else if( type == SizzlingSymbols.Melon || type == SizzlingSymbols.Hrozno )
                        SoundManager.PlaySFX( SoundModel.Instance.SizzlingAnimMelon5, false );
                    else if( type == SizzlingSymbols.Sedma )
                        SoundManager.PlaySFX( SoundModel.Instance.SizzlingAnimSedma5, false );
                }
            }
        }

        /// <summary>
        /// Scatter gets a small star particle burst at the item's position; every other type, Joker
        /// included, clears _setAtlases and enables Fire.
        /// </summary>
        private void ShowSpecialEffect( int type )
        {
            if( type == SizzlingSymbols.Scatter )
            {
                EffectHelper.Instance.ShowParticlesStarsSmall( Image.transform.position );
            }
            else
            {
                Fire._setAtlases = false;
                Fire.enabled = true;
            }
        }

        /// <summary>
        /// Shows the winning symbol's sprite without touching _type, so StopAnimation can bring the
        /// Joker sprite back through SetType.
        /// </summary>
        private void NahradJokerov( int type )
        {
            switch( type )
            {
                case 1:
                    ImageRenderer.sprite = CitronSprite;
                    break;
                case 2:
                    ImageRenderer.sprite = PomarancSprite;
                    break;
                case 3:
                    ImageRenderer.sprite = CeresnaSprite;
                    break;
                case 4:
                    ImageRenderer.sprite = MelonSprite;
                    break;
                case 5:
                    ImageRenderer.sprite = HroznoSprite;
                    break;
                case 6:
                    ImageRenderer.sprite = SlivkaSprite;
                    break;
                case 7:
                    ImageRenderer.sprite = SedmaSprite;
                    break;
                case 8:
                    ImageRenderer.sprite = JokerSprite;
                    break;
                case 9:
                    ImageRenderer.sprite = HviezdaSprite;
                    break;
            }
        }

        /// <summary>
        /// These 0.1 second color tweens target ImageRenderer, not Image, so StopAnimation's kill
        /// does not stop them.
        /// </summary>
        public void SetIsDisabled( bool isDisabled )
        {
            if( isDisabled )
                ImageRenderer.DOColor( ColorDef.COLOR_DISABLED, 0.1f );
            else
                ImageRenderer.DOColor( ColorDef.COLOR_WHITE, 0.1f );
        }

        public void StopAnimation()
        {
            // Passing false kills the sequence and its nested scale tween without jumping them to
            // their end state.
            DOTween.Kill( Image, false );

            // Because the kill leaves the scale wherever the pulse stopped (for example 1.1), it
            // is reset here.
            Image.transform.localScale = Vector3.one;

            ShowRamcek( false, Color.white );

            Fire.enabled = false;
            // Restores the item's own sprite, which matters when NahradJokerov showed another
            // symbol in place of a Joker.
            SetType( _type );
        }

        void OnDisable()
        {
        }

        void OnEnable()
        {
        }
    }

}
