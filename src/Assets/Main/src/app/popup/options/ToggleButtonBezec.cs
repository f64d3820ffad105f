using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.popup.options
{
    /// <summary>
    /// Image button that swaps between two sprites; the first sprite is assumed at start.
    /// </summary>
    public class ToggleButtonBezec : MonoBehaviour
    {

        public Sprite FirstSprite;
        public Sprite SecondSprite;

        private bool _firstStateActive = true;

        public void SwitchState()
        {
            // Flips the flag first, then shows the sprite matching the new state.
            _firstStateActive = !_firstStateActive;

            if (_firstStateActive)
            {
                gameObject.GetComponent<Image>().sprite = FirstSprite;
            }
            else
            {
                gameObject.GetComponent<Image>().sprite = SecondSprite;
            }
        }

        /// <summary>
        /// Sets the state directly without toggling, e.g. to match a saved setting.
        /// </summary>
        public void SetIsFirstStateActive(bool isFirstStateActive)
        {
            if (isFirstStateActive)
            {
                _firstStateActive = true;
                gameObject.GetComponent<Image>().sprite = FirstSprite;
            }
            else
            {
                _firstStateActive = false;
                gameObject.GetComponent<Image>().sprite = SecondSprite;
            }
        }

        /// <summary>
        /// Shows the on (first sprite) or off state; animated marks a change made by a click rather
        /// than the initial display, and a sprite swap has nothing to animate.
        /// </summary>
        public void SetState(bool isOn, bool animated)
        {
            SetIsFirstStateActive(isOn);
        }
    }
}
