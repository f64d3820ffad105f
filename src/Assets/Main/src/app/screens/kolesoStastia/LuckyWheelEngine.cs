/*
 * Lucky version of the wheel engine. It fills the twelve-slot prize list, plays a spin sound and
 * shows a particle object while spinning. The popup hides the particles again when switching
 * wheels or initialising.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Assets.Main.src.app.model;
using Assets.Main.src.app.components;

namespace Assets.Main.src.app.screens.kolesoStastia
{
    public class LuckyWheelEngine : WheelEngine
    {
        public GameObject _Particle;

        protected override void Awake()
        {            
            // Entry i is the prize for slot i, one entry for each of the twelve 30-degree slots.
            _winList = new List<int>() { 500, 1000, 400, 800, 500, 400, 500, 1000, 400, 800, 500, 400 };
        }

        public override void Spin()
        {
            SoundManager.PlaySFX(this.gameObject,SoundModel.Instance.LuckyWheelSpin);
            base.Spin();
            SetParticles(true);
        }

        public void SetParticles(bool visible)
        {
            _Particle.SetActive(visible);
        }
    }
}
