/*
 * Flies a pooled object out from a start point and then homes it onto a goal, dispatching
 * SIGNAL_COMPLETED and calling _destroy on its PoolableItemGO once it passes the goal. Init must
 * run first: it scatters the start up to 50 times a random direction vector and rolls the push and
 * the starting speed. Each Update adds a decaying push along that direction and a growing pull
 * toward the goal, per frame rather than per second.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.External_Assets.Utils.pool.gameObject;
using strange.extensions.signal.impl;

namespace Assets.Main.src.app.utils.graphics
{
    public class MoveFromCircle : MonoBehaviour
    {

        private Vector3 m_StartPosition;
        private Vector3 m_GoalPosition;
        
        private Vector3 m_VectorPower;
        private Vector3 m_Direction;
        private float m_SecondPower;
        private float m_CurrentSpeed;


        private float m_LastDistace;

        public Signal SIGNAL_COMPLETED = new Signal();


    	
        public void Init(Vector3 startPosition, Vector3 goalPosition)
        {
            this.transform.localScale = Vector3.one;

            m_VectorPower = Assets.External_Assets.Utils.MathHelper.VectorFromAngle(UnityEngine.Random.Range(0f, 360f));

            Vector3 final = startPosition + m_VectorPower * UnityEngine.Random.value * 50;

            this.transform.position = final;

            m_StartPosition = final;
            m_GoalPosition = goalPosition;

            // The integer overload excludes the maximum, so the push is 4 to 7 and the speed 0 to
            // 2; at 0.2 per frame, a push of 4 fades to 0 after 20 frames.
            m_SecondPower = UnityEngine.Random.Range(4, 8);
            m_CurrentSpeed = UnityEngine.Random.Range(0, 3);

            m_LastDistace = Vector2.Distance(m_GoalPosition, m_StartPosition);
        }

        void Update()
        {
            m_CurrentSpeed += .15f;
            m_SecondPower -= .2f;

            if (m_SecondPower <= 0)
            {
                m_SecondPower = 0;
            }

            m_Direction = Assets.External_Assets.Utils.MathHelper.VectorDirectionFromPosition(this.transform.position, m_GoalPosition);

    		transform.position += m_VectorPower * m_SecondPower + m_Direction * m_CurrentSpeed;

    		float currentDistance = Vector2.Distance(m_GoalPosition, this.transform.position);

            // Within 100 units the scale falls with distance, floored at 0.5: 70 units gives 0.7,
            // and 30 units gives 0.5.
            if (currentDistance < 100)
            {
                float percent = currentDistance / 100;

                if (percent <= .5f)
                {
                    percent = .5f;
                }

                this.transform.localScale = new Vector3(percent, percent, percent);
            }

    		// Distance growing after the push is spent means the object has passed the goal;
    		// listeners are removed after the dispatch, so the signal keeps none.
    		if (m_LastDistace < currentDistance && m_SecondPower <= 0)
    		{
    		    SIGNAL_COMPLETED.Dispatch();
    			SIGNAL_COMPLETED.RemoveListenerAll();

    			this.GetComponent<PoolableItemGO>()._destroy();
            }

            m_LastDistace = currentDistance;
        }
    }
}
