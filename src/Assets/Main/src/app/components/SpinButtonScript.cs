using Assets.Main.src.game;
using Assets.Main.src.game.components;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Main.src.app.components
{
    /// <summary>
    /// The slot's spin button on the bottom bar. A tap spins (or collects) through the Button's
    /// onClick, which the level engine listens to; holding it for 1 s starts auto-spin.
    /// </summary>
    public class SpinButtonScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public const int STATE_SPIN = 1;
        public const int STATE_AUTOSPIN = 2;
        public const int STATE_COLLECT = 3;

        public Sprite SpinSprite, AutoSpinSprite, CollectSprite;

        private const float PRESS_TIME = 1.0f;

        /// <summary>
        /// A negative value means no press is being timed.
        /// </summary>
        private float _longPressCurrent = -1f;

        private void Update()
        {
            if (_longPressCurrent > 0f)
            {
                _longPressCurrent -= Time.deltaTime;
                // Fires once per press: the counter drops to 0 or below and stops counting.
                if (_longPressCurrent <= 0f)
                {
                    ILevelEngine levelEngine = GetLevelEngine();
                    if (levelEngine != null)
                    {
                        levelEngine.StartAutoSpin();
                    }
                }
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Any new press ends auto-spin first; a press held long enough starts it again.
            ILevelEngine levelEngine = GetLevelEngine();
            if (levelEngine != null)
            {
                levelEngine.StopAutoSpin();
            }
            _longPressCurrent = PRESS_TIME;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _longPressCurrent = -1f;
        }

        /// <summary>
        /// Shows the face for STATE_SPIN, STATE_AUTOSPIN or STATE_COLLECT; any other value shows
        /// the spin face.
        /// </summary>
        public void SetState(int state)
        {
            Image image = GetComponent<Image>();
            if (image == null) return;
            switch (state)
            {
                case STATE_AUTOSPIN:
                    image.sprite = AutoSpinSprite;
                    break;
                case STATE_COLLECT:
                    image.sprite = CollectSprite;
                    break;
                default:
                    image.sprite = SpinSprite;
                    break;
            }
        }

        /// <summary>
        /// The engine of the level whose bottom bar holds this button; null before the level
        /// screen has wired them.
        /// </summary>
        private ILevelEngine GetLevelEngine()
        {
            ListaBotScript listaBot = GetComponentInParent<ListaBotScript>();
            return listaBot != null ? listaBot.LevelEngine : null;
        }
    }
}
