/*
 * Drives one symbol cell. SetType records a symbol id and shows the matching sprite, and
 * SetIsDisabled greys the image in or out through GrayScaleEffect. Animate highlights the cell
 * with a sequence targeted at Image whose callbacks all fire at time 0: they ungrey the cell, show
 * Ramcek and, for the last cell of a group, play a sound chosen by symbol. StopAnimation kills
 * that sequence through the same target and hides Ramcek, so Animate and StopAnimation are meant
 * to be called as a pair.
 */
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;

namespace Assets.Main.src.game.engines.chipRunner
{
    public class ChipRunnerValecItemScript : MonoBehaviour
    {
        /// <summary>
        /// Holds the last id passed to SetType, even one that has no sprite.
        /// </summary>
        public int _type;
        public Sprite CeresnaSprite;
        public Sprite SlivkaSprite;
        public Sprite HruskaSprite;
        public Sprite ZvonecSprite;
        public Sprite MelonSprite;
        public Sprite BarSprite;
        public Sprite SedmaSprite;
        public Sprite BlueChipSprite;
        public Sprite RedChipSprite;
        public SpriteRenderer ImageRenderer;

        public GameObject Image;
        public GameObject Ramcek;
        private Sequence _tweenSequence;

        public DynamicMaterial GrayScaleEffect;

        private void Start()
        {
            // Cells start ungreyed.
            GrayScaleEffect.SetGrey(0);
        }

        public void SetType(int type)
        {
            _type = type;

            // An id without a case leaves the previous sprite in place while _type still changes.
            switch (type)
            {
                case ChipRunnerSymbols.Ceresna:

                    ImageRenderer.sprite = CeresnaSprite;

                    break;
                case ChipRunnerSymbols.Slivka:

                    ImageRenderer.sprite = SlivkaSprite;

                    break;
                case ChipRunnerSymbols.Hruska:

                    ImageRenderer.sprite = HruskaSprite;

                    break;
                case ChipRunnerSymbols.Melon:

                    ImageRenderer.sprite = MelonSprite;

                    break;
                case ChipRunnerSymbols.Zvonec:

                    ImageRenderer.sprite = ZvonecSprite;

                    break;
                case ChipRunnerSymbols.Bar:

                    ImageRenderer.sprite = BarSprite;

                    break;
                case ChipRunnerSymbols.Sedma:

                    ImageRenderer.sprite = SedmaSprite;

                    break;
                case ChipRunnerSymbols.BlueChip:

                    ImageRenderer.sprite = BlueChipSprite;

                    break;
                case ChipRunnerSymbols.RedChip:

                    ImageRenderer.sprite = RedChipSprite;

                    break;
            }
        }

        public void Animate(int type, int itemOrder, int itemsCount)
        {
            _tweenSequence = DOTween.Sequence();
            // Targeting Image lets StopAnimation kill this sequence through that object.
            _tweenSequence.SetTarget(Image);
            // With auto-kill off, the sequence survives its completion and stays until
            // StopAnimation kills it.
            _tweenSequence.SetAutoKill(false);

            // All three callbacks share time 0, so they fire together as soon as the sequence
            // starts.
            const float itemTime = 0f;

            _tweenSequence.InsertCallback(itemTime, () => SetIsDisabled(false));

            _tweenSequence.InsertCallback(itemTime, () => { Ramcek.SetActive(true); });
            _tweenSequence.InsertCallback(itemTime, () => { PrehrajZvuk(type, itemOrder, itemsCount); });
        }

        private void PrehrajZvuk(int type,int itemOrder, int itemsCount)
        {
            // Only the last cell plays a sound, so a group of three cells (orders 0..2) plays
            // once, from order 2.
            if (itemOrder == itemsCount - 1)
            {
                // Symbols are paired onto five sounds; an id outside 1..9 plays nothing.
                if (type == ChipRunnerSymbols.Ceresna || type == ChipRunnerSymbols.Slivka)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.ChipChanceCeresneSlivky3);
                }
                else
                if (type == ChipRunnerSymbols.Zvonec || type == ChipRunnerSymbols.Hruska)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.ChipChanceZvonceHrusky3);
                }
                else
                if (type == ChipRunnerSymbols.Melon || type == ChipRunnerSymbols.Bar)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.ChipChanceMelonyBary3);
                }
                else
                if (type == ChipRunnerSymbols.Sedma)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.ChipChanceSedma3);
                }
                else
                if (type == ChipRunnerSymbols.BlueChip || type == ChipRunnerSymbols.RedChip)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.ChipChanceChips3);
                }
            }
        }

        public void StopAnimation()
        {
            // Kills without completing, so no pending callbacks run, and the grey state Animate
            // set is left as it is.
            DOTween.Kill(Image, false);
            Ramcek.SetActive(false);
        }

        public void SetIsDisabled(bool isDisabled)
        {
            // Maps true to full grey (1) and false to none (0).
            if (isDisabled)
            {
                GrayScaleEffect.SetGrey(1);
            }
            else
            {
                GrayScaleEffect.SetGrey(0);
            }
        }

        void OnDisable()
        {

        }

        void OnEnable()
        {

        }
    }
}
