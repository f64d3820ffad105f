/*
 * Slides the textInfo object through a fixed loop of x positions. Awake builds the targets with
 * their hold times, and OnEnable restarts at the first one. Each Update2 step eases the text
 * toward the current target and counts down its hold time before moving on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.components
{
    public class SpecialOfferButtonScript : UpdateInEditor
    {
        public GameObject textInfo;

        private Pair[] pairs;
        private int m_Index = 0;
        private float m_Time;
        
        private void Awake()
        {
            pairs = new Pair[] {
                                   new Pair(0f, 2f),
                                   new Pair(-130f, 2f),
                                   new Pair(-260f, 5f),
                                   new Pair(-390f, 3f),
                               };
            
            m_Index = 0;
            m_Time = pairs[m_Index]._TimeToPosition;
        }

        protected override void OnEnable()
        {
            if (pairs != null && pairs.Length > 0)
            {
                m_Index = 0;
                m_Time = pairs[m_Index]._TimeToPosition;
            }
            
            base.OnEnable();
        }

        protected override void Update2()
        {
            if (pairs == null || pairs.Length == 0)
                return;
            
            Pair pair = pairs[m_Index];
            Vector3 pos = textInfo.transform.localPosition;
            // Each step covers a fifth of the remaining distance; from 0 toward -130 that gives
            // -26, then -46.8, so the motion slows as it nears the target.
            pos.x +=  (pair._PositionX - pos.x)/ 5f;
            textInfo.transform.localPosition = pos;
            m_Time -= GetDeltaTime();
            if (m_Time < 0f)
            {
                m_Index++;
                // After the last target the loop restarts at index 0 and the text jumps to x =
                // 130, so it slides in from the right; the hold times add up to 12 seconds per
                // cycle.
                if (m_Index >= pairs.Length)
                {
                    m_Index = 0;
                    textInfo.transform.localPosition = new Vector3(130f, 0f, 0f);
                }

                m_Time = pairs[m_Index]._TimeToPosition;
            }
        }
    }

    /// <summary>
    /// Holds a target x position and how many seconds the text heads toward it before the next
    /// target.
    /// </summary>
    internal class Pair
    {
        public float _PositionX;
        public float _TimeToPosition;

        public Pair(float positionX, float timeToPosition)
        {
            _PositionX = positionX;
            _TimeToPosition = timeToPosition;
        }
    }
}
