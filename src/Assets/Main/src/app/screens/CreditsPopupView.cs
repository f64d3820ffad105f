/*
 * Shows a credits popup whose content container scrolls upward in a loop. Init places the
 * container at y = -360 and arms a 1.5 second delay. Update counts that delay down every frame
 * and, once it runs out, moves the container up and wraps it back when it leaves its range. The
 * close button plays a click sound and closes the topmost popup.
 */
using System.Collections.Generic;
using Assets.Main.src.app.model;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.Main.src.app.screens
{
    public class CreditsPopupView : ScreenView
    {
        public GameObject Panel;
        public Button CloseButton;

        public RectTransform _ScrollerContainer;
        public List<RectTransform> _RectTransformRandom;

        /// <summary>
        /// Seconds left before scrolling starts; Init resets it and Update decrements it every
        /// frame.
        /// </summary>
        private float m_StartDelay;


        protected override void Awake()
        {
            base.Awake();

            CloseButton.onClick.AddListener(CloseButtonClick);
        }

        public void CloseButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            ScreenHolder.Instance.CloseLastPopup();
        }

        public override void Init(params object[] initParams)
        {
            m_StartDelay = 1.5f;

            // The two-argument Vector3 constructor sets z to 0, so this reset and those in Update
            // also put the container's world z at 0.
            _ScrollerContainer.position =
                new Vector3(_ScrollerContainer.position.x, -360f);
            base.Init();
        }

        protected override void Update()
        {
            m_StartDelay -= Time.deltaTime;

            if (m_StartDelay <= 0)
            {
                // Moves up 50 world units per second, so at 60 frames per second each frame adds
                // about 0.83.
                _ScrollerContainer.position = new Vector3(_ScrollerContainer.position.x,
                    _ScrollerContainer.position.y + Time.deltaTime * 50);

                // Past y = 653 the container wraps to -300.15 rather than the -360 that Init uses,
                // so later passes start about 60 units higher than the first.
                if (_ScrollerContainer.position.y > 653)
                {
                    _ScrollerContainer.position =
                        new Vector3(_ScrollerContainer.position.x, -300.15f);
                }

                if (_ScrollerContainer.position.y < -360f)
                {
                    _ScrollerContainer.position =
                        new Vector3(_ScrollerContainer.position.x, -300.15f);
                }
            }
        }

        override public void FadeIn()
        {
            Panel.transform.localPosition = new Vector3(0, 0, 0);
            Panel.transform.localScale = new Vector3(0, 0, 0);
            Panel.transform.DOScale(new Vector3(1,1,1),0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);

        }

        private void FadeInComplete()
        {
        }
    }
}
