/*
 * Moves this object along the transforms in _Positions at _Speed units per second of GetDeltaTime.
 * It switches to the next point once it comes within 1 unit of the current target. Refresh runs on
 * enable and from Reset: it sets the start index and the first target, and can snap the object
 * onto the start point. Update2 keeps m_Index as the index to target next. Past the last point it
 * either stops for good or, with _Loop, wraps to 0.
 */
using UnityEngine;
using Assets.DORDELIX;

namespace Assets.DORDELIX
{
    public class PointsMove : UpdateInEditor
    {

        public bool _Loop;
        public int _IndexStart;
        public bool _FistPositionSet;
        public float _Speed;
        public GameObject[] _Positions;

        private Vector3 m_TargetPoint;
        private int m_Index;
        private bool m_Finished;

        private void Refresh()
        {
            // Needs a non-null array longer than _IndexStart; otherwise the earlier path state
            // stays as it was.
            if (_Positions != null && _Positions.Length > _IndexStart)
            {
                m_Index = _IndexStart;
                m_Finished = false;
                m_TargetPoint = _Positions[0].transform.position;

                if (_FistPositionSet && _Positions.Length > 1)
                {
                    // Jumps to the start point and targets the next one; from the last point it
                    // targets the start point itself, and Update2 then ends or wraps the path.
                    m_Index = _IndexStart + 1;
                    m_TargetPoint = _Positions[Mathf.Min(m_Index, _Positions.Length - 1)].transform.position;
                    transform.position = _Positions[_IndexStart].transform.position;
                }
            }
        }

        public void Reset()
        {
            Refresh();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Refresh();
        }

        protected override void Update2()
        {
            

            // A finished path without _Loop skips both the movement and base.Update2.
            if (m_Finished && !_Loop)
            {
                return;
            }


            transform.position = Vector3.MoveTowards(transform.position, m_TargetPoint, _Speed * GetDeltaTime());

            if (Vector3.Distance(m_TargetPoint, transform.position) < 1.0f)
            {
                if (m_Index >= _Positions.Length)
                {
                    if (!_Loop)
                    {
                        m_Finished = true;
                        return;
                    }
                    else
                    {
                        m_Index = 0;
                    }
                }

                m_TargetPoint = _Positions[m_Index].transform.position;
                m_Index++;
            }

            base.Update2();
        }
    }

}
