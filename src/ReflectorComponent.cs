/*
 * Swings a transform's Z rotation back and forth between two angles offset by _ShiftAngle.
 */
using UnityEngine;

public class ReflectorComponent : UpdateInEditor
{
    [Header("Rotation")]
    public bool animateRotation = false;
    public Transform target;
    private float m_Time;

    public float _TimeStart = 0;
    public float _ShiftAngle = 0;
    public Vector2 _Angle = new Vector2(0, 50);

    [Range(0f, 5f)]
    public float _Speed = 1;
    
    void OnValidate()
    {
        if (target == null)
        {
            target = GetComponent<Transform>();
        }
        m_Time = _TimeStart;
        // Editing the inspector restarts the clock from _TimeStart and snaps to the start angle.
        target.eulerAngles = new Vector3(0, 0, _ShiftAngle + _Angle.x);
    }

    void Start()
    {
        if (target == null)
        {
            target = GetComponent<Transform>();
        }
    }


    protected override void Update2()
    {
        if (animateRotation)
        {
            m_Time += GetDeltaTime() * _Speed;

            // As m_Time runs from 0 to 3.14, sin rises to 1 and falls back near 0. With the
            // defaults, the angle swings 0° → 50° → 0°, peaking near m_Time 1.57. LerpAngle takes
            // the shorter way round.
            float t = Mathf.Sin(m_Time);
            target.eulerAngles = new Vector3(0,0, Mathf.LerpAngle(_ShiftAngle + _Angle.x, _ShiftAngle + _Angle.y, t));

            // The reset at about π keeps t non-negative, so each swing repeats instead of crossing
            // past the start angle.
            if (m_Time >= 3.14f)
            {
                m_Time = 0;
            }
        }
    }
}
