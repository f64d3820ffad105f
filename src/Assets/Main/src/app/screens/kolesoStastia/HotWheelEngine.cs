/*
 * Sets up a wheel with its own twelve prize amounts, spin cost and rotation settings on top of
 * WheelEngine. It also fades four fire materials in while it spins and out once it stops, driven
 * by the goal value set in Spin and SpinComplete.
 */
using System.Collections.Generic;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using UnityEngine;
using Assets.Main.src.game;
using DG.Tweening;

namespace Assets.Main.src.app.screens.kolesoStastia
{
    public class HotWheelEngine : WheelEngine
    {
        public DynamicMaterial _Fire1;
        public DynamicMaterial _Fire2;
        public DynamicMaterial _Fire3;
        public DynamicMaterial _Fire4;

        private float m_GoalAlpha;
        private float m_CurrentAlpha;

        protected override void Awake()
        {
            _winList = new List<int> { 5500, 15000, 7500, 12500, 3500, 10000, 4500, 16500, 6000, 11000, 12500, 15000 };

            m_CostSpin = KolesoStastiaPopupView.HOT_WHEEL_COST;
            m_rotationTimeCoef = 0.1f;
            m_timesRotation = 8;
        }

        void Start()
        {
            m_GoalAlpha = m_CurrentAlpha = 0;
            
            _Fire1.SetAlpha(m_GoalAlpha);
            _Fire2.SetAlpha(m_GoalAlpha);
            _Fire3.SetAlpha(m_GoalAlpha);
            _Fire4.SetAlpha(m_GoalAlpha);
        }

        public override void Spin()
        {
            SoundManager.PlaySFX(gameObject, SoundModel.Instance.HotWheelSpin);

            m_GoalAlpha = 1;
            // Resetting the current value restarts the fade from fully clear on every spin.
            m_CurrentAlpha = 0;
            
            base.Spin();
        }

        protected override void Update()
        {
            // Each frame closes a tenth of the gap to the goal, so a fade in from 0 goes 0.1,
            // 0.19, 0.271 and so on, approaching 1 ever more slowly. Its speed depends on the
            // frame rate.
            m_CurrentAlpha+= (m_GoalAlpha - m_CurrentAlpha) / 10;

            _Fire1.SetAlpha(m_CurrentAlpha);
            _Fire2.SetAlpha(m_CurrentAlpha);
            _Fire3.SetAlpha(m_CurrentAlpha);
            _Fire4.SetAlpha(m_CurrentAlpha);

            base.Update();
        }

        protected override void SpinComplete()
        {
            base.SpinComplete();

            // The fire then fades out gradually through Update rather than at once.
            m_GoalAlpha = 0;
        }        
    }
}
