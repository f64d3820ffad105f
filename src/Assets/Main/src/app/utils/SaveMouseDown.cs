/*
 * Turns a press and release on this object's 2D collider into a CLICK signal when they are short
 * and close enough, so drags do not count as clicks. The press records unscaled time and the
 * world-space pointer position. The release dispatches only within 0.7 seconds and 15 world units,
 * measured in x and y.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Main.src.app.utils
{
    [RequireComponent(typeof(BoxCollider2D))]
    public class SaveMouseDown : MonoBehaviour
    {
        private const float DRAG_TIME = 0.7f;
        private const float DISTANCE = 15f;

        private bool m_MouseDown;
        private float m_StartTime;

        private Vector3 m_StartPosition;

        public strange.extensions.signal.impl.Signal CLICK = new strange.extensions.signal.impl.Signal();

        void Awake()
        {
        }

        private void OnMouseDown()
        {
            m_MouseDown = true;
            // Unscaled time keeps the 0.7 second limit independent of Time.timeScale.
            m_StartTime = Time.unscaledTime;

            m_StartPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        private void OnMouseUp()
        {
            if (m_MouseDown) {
                if ((Time.unscaledTime - m_StartTime) < DRAG_TIME)
                {
                    Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                    // Here only a dispatched click clears m_MouseDown; Update clears it on any
                    // left-button release.
                    if (Vector2.Distance(m_StartPosition, position) < DISTANCE)
                    {
                        m_MouseDown = false;
                        CLICK.Dispatch();
                    }
            	}
        	}
        }

        private void MouseUpDebug()
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            Log.Debug("OnMouseUp!", (Time.unscaledTime - m_StartTime),
                      Vector2.Distance(m_StartPosition, position));
        }

        private void Update()
        {
            if (m_MouseDown && Input.GetMouseButtonUp(0))
            {
                m_MouseDown = false;
            }
        }
    }
}
