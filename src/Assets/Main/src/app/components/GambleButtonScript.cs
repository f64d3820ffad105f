using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.components
{
    /// <summary>
    /// The gamble (double-up) button on the bottom bar. While CanBlink is set its Image blinks,
    /// inviting the player to gamble the win.
    /// </summary>
    public class GambleButtonScript : MonoBehaviour
    {
        /// <summary>
        /// Seconds of each half of the blink, bright then dimmed.
        /// </summary>
        private const float BLINK_TIME = 0.4f;

        private const float DIMMED_ALPHA = 0.4f;

        private bool m_CanBlink;

        private float m_BlinkTime;

        public bool CanBlink
        {
            get { return m_CanBlink; }
            set
            {
                m_CanBlink = value;
                m_BlinkTime = 0f;
                // Stopping leaves the button fully bright.
                SetAlpha(1f);
            }
        }

        private void Update()
        {
            if (!m_CanBlink) return;

            m_BlinkTime += Time.deltaTime;
            if (m_BlinkTime >= 2f * BLINK_TIME)
            {
                m_BlinkTime -= 2f * BLINK_TIME;
            }
            SetAlpha(m_BlinkTime < BLINK_TIME ? 1f : DIMMED_ALPHA);
        }

        private void SetAlpha(float alpha)
        {
            Image image = GetComponent<Image>();
            if (image == null) return;
            Color color = image.color;
            color.a = alpha;
            image.color = color;
        }
    }
}
