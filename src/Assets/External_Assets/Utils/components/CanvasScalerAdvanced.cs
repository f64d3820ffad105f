/*
 * Shrinks and lifts the listed scroll items to leave room for a bottom strip of _ShiftYBottom
 * pixels, using the screen height captured in Awake. Refresh does nothing until Awake has found
 * the CanvasScaler.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.External_Assets.Utils.components
{
    [RequireComponent (typeof(CanvasScaler))]
    public class CanvasScalerAdvanced : MonoBehaviour
    {
        public float _ShiftYBottom;
        public GameObject[] _ScrollItems;

        private CanvasScaler _CanvasScaler;
        private int m_Height;

        void Awake()
        {
            _CanvasScaler = this.GetComponent<CanvasScaler>();
            m_Height = Screen.height;
        }

        public void Refresh()
        {
            if (_CanvasScaler)
            {
                for (int idx = 0; idx < _ScrollItems.Length; ++idx)
                {
                    GameObject item = _ScrollItems[idx];

                    // E.g. height 1000 and shift 100 give 0.9: items move to y 45 and scale to
                    // 0.9. At 480 pixels or less the y offset is plainly half the shift, 50, while
                    // the scale still follows the ratio.
                    float percentChange = (m_Height - _ShiftYBottom) / m_Height;

                    if (m_Height > 480)
                    {
                        item.transform.localPosition = new Vector3(0, _ShiftYBottom * percentChange * .5f, item.transform.localPosition.z);
                    }
                    else
                    {
                        item.transform.localPosition = new Vector3(0, _ShiftYBottom * .5f, item.transform.localPosition.z);
                    }

                    item.transform.localScale = new Vector3(percentChange, percentChange, item.transform.localScale.z);
                }
            }
        }
    }
}
