using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.components
{
    /// <summary>
    /// Draws a slot's winning payline as a polyline through _path, one Image bar per segment on
    /// child objects of this one. The points are local to this object.
    /// </summary>
    public class HighlightLine : MonoBehaviour
    {
        public List<Vector3> _path = new List<Vector3>();

        private readonly List<Image> m_Segments = new List<Image>();

        /// <summary>
        /// How many of m_Segments the last DrawLines used.
        /// </summary>
        private int m_UsedSegments;

        /// <summary>
        /// Draws the current _path in the given colour, width units thick, and shows it.
        /// </summary>
        public void DrawLines(Color color, int width)
        {
            m_UsedSegments = Math.Max(0, _path.Count - 1);
            for (int i = 0; i < m_UsedSegments; i++)
            {
                Vector3 from = _path[i];
                Vector3 to = _path[i + 1];
                Vector3 delta = to - from;

                Image segment = GetSegment(i);
                RectTransform rectTransform = (RectTransform)segment.transform;
                // Each bar is longer by one width so neighbouring bars overlap at the joints.
                rectTransform.sizeDelta = new Vector2(delta.magnitude + width, width);
                rectTransform.localPosition = (from + to) / 2f;
                rectTransform.localEulerAngles = new Vector3(0f, 0f, (float)Math.Atan2(delta.y, delta.x) * Mathf.Rad2Deg);
                segment.color = color;
            }
            SetVisible(true);
        }

        public void SetVisible(bool visible)
        {
            for (int i = 0; i < m_Segments.Count; i++)
            {
                m_Segments[i].gameObject.SetActive(visible && i < m_UsedSegments);
            }
        }

        private Image GetSegment(int index)
        {
            while (m_Segments.Count <= index)
            {
                GameObject go = new GameObject("Segment" + m_Segments.Count);
                go.AddComponent<RectTransform>();
                go.transform.SetParent(transform, false);
                Image image = go.AddComponent<Image>();
                image.raycastTarget = false;
                m_Segments.Add(image);
            }
            return m_Segments[index];
        }
    }
}
