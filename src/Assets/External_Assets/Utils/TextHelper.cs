using System.Globalization;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// Writes a number into the Text on the same object as prefix + "#,##0" (1234 with prefix "$"
    /// shows "$1,234"), either at once or counting up or down to it.
    /// </summary>
    public class TextHelper : MonoBehaviour
    {
        /// <summary>
        /// When set, zero shows as an empty text, prefix included.
        /// </summary>
        public bool _clearZero;

        private string m_Prefix = string.Empty;

        private int m_Number;

        /// <summary>
        /// False until a number was written through this helper; until then the count starts from
        /// the number the Text shows.
        /// </summary>
        private bool m_HasNumber;

        private Tweener m_Tween;

        private Text m_Text;

        private Text TextComponent
        {
            get
            {
                if (m_Text == null)
                {
                    m_Text = GetComponent<Text>();
                }
                return m_Text;
            }
        }

        public void SetPrefix(string prefix)
        {
            m_Prefix = prefix ?? string.Empty;
            if (m_HasNumber)
            {
                Show(m_Number);
            }
        }

        /// <summary>
        /// Shows the number at once, stopping a running count.
        /// </summary>
        public void SetNumber(int number)
        {
            KillTween();
            m_Number = number;
            m_HasNumber = true;
            Show(number);
        }

        /// <summary>
        /// Counts linearly from the shown number to the given one over duration seconds, starting
        /// after delay seconds; a new call or SetNumber stops the running count.
        /// </summary>
        public void SetNumberWithAnimation(int number, float duration = 1f, float delay = 0f)
        {
            KillTween();
            if (!m_HasNumber)
            {
                m_Number = ParseShownNumber();
                m_HasNumber = true;
            }

            if (duration <= 0f && delay <= 0f)
            {
                SetNumber(number);
                return;
            }

            m_Tween = DOTween.To(() => m_Number, value =>
                {
                    m_Number = value;
                    Show(value);
                }, number, duration)
                .SetDelay(delay)
                .SetEase(Ease.Linear)
                .SetTarget(this);
        }

        private void OnDestroy()
        {
            KillTween();
        }

        private void KillTween()
        {
            if (m_Tween != null)
            {
                m_Tween.Kill();
                m_Tween = null;
            }
        }

        private void Show(int number)
        {
            if (TextComponent == null) return;
            TextComponent.text = _clearZero && number == 0
                ? string.Empty
                : m_Prefix + number.ToString("#,##0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The digits of the shown text ("$1,234" gives 1234), 0 when there are none.
        /// </summary>
        private int ParseShownNumber()
        {
            if (TextComponent == null || string.IsNullOrEmpty(TextComponent.text)) return 0;
            string digits = string.Empty;
            foreach (char c in TextComponent.text)
            {
                if (char.IsDigit(c)) digits += c;
            }
            int number;
            return int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out number) ? number : 0;
        }
    }
}
