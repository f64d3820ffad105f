/*
 * Shared spin logic for a twelve-slot prize wheel. Spin charges the cost, picks a slot and rotates
 * BodyWheel onto it. SpinComplete then plays a timed result sequence that shows the prize,
 * multiplies it and grants soft currency. At the end it clears _isSpining and dispatches
 * _SIGNAL_COMPLETED. Subclasses fill _winList and may override the virtual steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.model;
using Assets.Main.src.app.components;
using strange.extensions.signal.impl;
using Assets.External_Assets.Utils;

namespace Assets.Main.src.app.screens.kolesoStastia
{
    public class WheelEngine : MonoBehaviour
    {
        public GameObject CurrencyPanelPosition;
        public GameObject BodyWheel;
        public GameObject Title;
        public Text WinText;
        public GameObject WinGraphics;
        public ParticleSystem _ParticleSystem;
        public GameObject Multiplier;
        [HideInInspector]
        public bool _isSpining;
        protected int m_CostSpin = 1;        

        /// <summary>
        /// Prize for each slot, indexed by the slot count modulo the list length. A subclass must
        /// fill it before the first spin.
        /// </summary>
        protected List<int> _winList;
        /// <summary>
        /// Total slots travelled in the current spin, full turns included. The slot the wheel lands
        /// on is this value modulo 12.
        /// </summary>
        private int _vylosovanePolicko;
        protected float m_rotationTimeCoef = 0.1f;
        protected int m_timesRotation = 4;
        /// <summary>
        /// Degrees per slot: 12 slots of 30 degrees make one full turn.
        /// </summary>
        protected int m_uholDielika = 30;

        public Signal _SIGNAL_COMPLETED = new Signal();
     
        protected virtual void Awake() { }

        public virtual void Spin()
        {
            _isSpining = true;
            PaymentsScript.Instance.AddLuckSpins(-m_CostSpin);
            // Four full turns of 12 slots plus a random slot. Random.Range(0, 12) excludes 12, so
            // the value is 48 to 59. For example, 53 gives 1590 degrees over 5.3 s and lands on
            // slot 5.
            _vylosovanePolicko = 12*m_timesRotation + UnityEngine.Random.Range(0, 12);
            int m_rotateAngle = m_uholDielika*_vylosovanePolicko;
            Sequence seq = DOTween.Sequence();
            // The target Z rotation is absolute, so the wheel lands on the chosen slot whatever
            // angle the last spin left it at. FastBeyond360 makes it travel the full turns, and
            // OutCubic slows it onto the slot.
            seq.Append(BodyWheel.transform.DORotate(new Vector3(0, 0, -m_rotateAngle), _vylosovanePolicko * m_rotationTimeCoef, RotateMode.FastBeyond360).SetEase(Ease.OutCubic).OnComplete(SpinComplete));
        }

        /// <summary>
        /// Result timeline: 0 s graphics grow, 0.3 s prize text, 0.5 s particles, 0.7 s the
        /// multiplier bounces 130 units up and back, 1.0 s the text counts to the multiplied prize,
        /// 1.4 s currency is granted, 2.0 s the result hides, 3.0 s the spin completes.
        /// </summary>
        protected virtual void SpinComplete()
        {
            SoundManager.StopSFXObject(this.gameObject);
            SoundManager.PlaySFX(this.gameObject, SoundModel.Instance.LuckyWheelSpinStop);
            WinText.gameObject.SetActive(true);
            WinText.gameObject.GetComponent<TextHelper>().SetPrefix("$");            
            // Shows the unmultiplied prize first. For slot 5 of the lucky list this is $400, and
            // with a multiplier of 3 it later counts up to $1200.
            WinText.gameObject.GetComponent<TextHelper>().SetNumber(_winList[_vylosovanePolicko % _winList.Count]);
            WinText.gameObject.transform.localScale = Vector3.zero;
            WinGraphics.gameObject.SetActive(true);
            WinGraphics.gameObject.transform.localScale = new Vector3(0, 0, 0);
            Sequence seq = DOTween.Sequence();
            seq.Insert(0.0f, WinGraphics.gameObject.transform.DOScale(new Vector3(1, 1, 1), 0.4f));
            seq.Insert(0.0f, Title.gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.3f));
            seq.Insert(0.3f, WinText.gameObject.transform.DOScale(new Vector3(1, 1, 1), 0.4f));
            seq.Insert(0.7f, Multiplier.transform.DOLocalMoveY(Multiplier.transform.localPosition.y + 130, 0.3f).SetLoops(2, LoopType.Yoyo));
            seq.InsertCallback(0.5f, () => 
                {
                    _ParticleSystem.Clear();
                    _ParticleSystem.Play();                    
                    _ParticleSystem.gameObject.SetActive(true);                    
                });            
            seq.InsertCallback(0.7f, () => { SoundManager.PlaySFX(this.gameObject, SoundModel.Instance.LuckyWheelSpinMultiply); });            
            seq.InsertCallback(1.0f, MultiplierTweenComplete);
            seq.InsertCallback(1.4f, AddCoins);
            seq.Insert(2.0f, WinText.transform.DOScale(new Vector3(0, 0, 0), 0.3f));
            seq.Insert(2.0f, WinGraphics.gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.2f));
            seq.Insert(2.0f, Title.gameObject.transform.DOScale(new Vector3(1, 1, 1), 0.6f));            
            seq.InsertCallback(3.0f, WinAnimationComplete);
            // Computed now for the report. MultiplierTweenComplete and AddCoins read the
            // multiplier again when they run.
            int winCoins = _winList[_vylosovanePolicko % _winList.Count]*GameModel.Instance._GameState.LuckyWheelMultiplier;
            seq.InsertCallback(3.0f, () =>
                {
                    BrainScript.Instance.ReportLuckySpin(winCoins);
                });
        }

        protected virtual void MultiplierTweenComplete()
        {
            WinText.gameObject.GetComponent<TextHelper>().SetPrefix("$");            
            WinText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(_winList[_vylosovanePolicko % _winList.Count]*GameModel.Instance._GameState.LuckyWheelMultiplier);
        }

        private void AddCoins()
        {
            EffectHelper.Instance.AddSoftCurrencyAnimated(_winList[_vylosovanePolicko % _winList.Count] * GameModel.Instance._GameState.LuckyWheelMultiplier, new Vector3(0, 0, 1), CurrencyPanelPosition.transform.position);
        }

        /// <summary>
        /// _isSpining is cleared only after the full 3 s sequence, which keeps the popup from
        /// spinning or closing until the result has been shown.
        /// </summary>
        protected virtual void WinAnimationComplete()
        {
            _isSpining = false;
            WinText.gameObject.SetActive(false);
            WinGraphics.gameObject.SetActive(false);
            _SIGNAL_COMPLETED.Dispatch();
        }

        protected virtual void Update()
        {

        }
    }
}
