/*
 * Adds long-press handling to the spin button: holding it for a second turns on auto spin in
 * ActionGamesPopupView, and every press turns auto spin off first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.actionGames
{
    public class AgSpinButtonScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public const int STATE_SPIN = 1;
        public const int STATE_AUTO_SPIN = 2;

        public Sprite SpinSprite, AutoSpinSprite;

        /// <summary>
        /// Seconds the pointer must stay down before auto spin starts.
        /// </summary>
        private float PRESS_TIME = 1.0f;
        /// <summary>
        /// Remaining hold time; a negative value means no press is being timed.
        /// </summary>
        private float _longPressCurrent = -1f;


        void Awake()
        {

        }

        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // StartAutoSpin fires once per hold, on the frame the countdown crosses zero, because
            // the value then stays at or below zero.
            if (_longPressCurrent > 0f)
            {
                _longPressCurrent -= Time.deltaTime;
                if (_longPressCurrent <= 0f)
                {
                    ActionGamesPopupView.Instance.StartAutoSpin();
                }
            }
        }


        public void OnPointerUp(PointerEventData eventData)
        {
            // Releasing early cancels the countdown, and the button's own click then runs a normal
            // spin.
            _longPressCurrent = -1f;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            ActionGamesPopupView.Instance.StopAutoSpin();
            _longPressCurrent = PRESS_TIME;
        }

        public void SetState(int state)
        {
            // Unknown states fall back to the spin sprite.
            switch (state)
            {
                case STATE_SPIN:
                    gameObject.GetComponent<Image>().sprite = SpinSprite;
                    break;
                case STATE_AUTO_SPIN:
                    gameObject.GetComponent<Image>().sprite = AutoSpinSprite;
                    break;
                default:
                    gameObject.GetComponent<Image>().sprite = SpinSprite;
                    break;
            }
        }
    }
}
