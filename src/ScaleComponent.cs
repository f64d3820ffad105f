/*
 * Pulses a transform's scale between two sizes and can spin it about Z, with time taken from
 * GetDeltaTime.
 */
using System;
using UnityEngine;

public class ScaleComponent : UpdateInEditor
{
    private float m_interator;

    [Header("Rotation")]
    public bool animateRotation = false;
    [Range(-36, 36)]
    public float _rotationSpeed = 0.00f;

    [Header("Scaling")]
    public bool animateScale = false;

    public Transform target;
    public bool scaleX = true;
    public bool scaleY = true;

    [Range(0.01f, 2f)]
    [Space(2)]
    public float _scaleSpeed = 0.5f;
    public Vector2 scaleSize = new Vector2(1,1.25f);

    void OnValidate()
    {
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
        if (animateScale)
        {
            // Time is divided by _scaleSpeed, so one full pulse lasts about 3.14 × _scaleSpeed
            // seconds (about 1.57 s at 0.5).
            m_interator += GetDeltaTime() / _scaleSpeed;
            // Taking the modulo keeps the sine argument in 0..π, so t runs from 0 up to 1 and
            // back. The scale therefore goes scaleSize.x → y → x, and never below x.
            float t = Mathf.Sin(m_interator % 3.14f);
            float s = Mathf.Lerp(scaleSize.x, scaleSize.y, t);

            // Z is always kept. With both axes on, the scale is uniform; with neither on, it is
            // left unchanged.
            if (scaleX && scaleY)
            {
                target.localScale = new Vector3(s, s, target.localScale.z);
            }
            else if (scaleX)
            {
                target.localScale = new Vector3(s, target.localScale.y, target.localScale.z);
            }
            else if (scaleY)
            {
                target.localScale = new Vector3(target.localScale.x, s, target.localScale.z);
            }
        }

        if (animateRotation && _rotationSpeed != 0)
        {
            // _rotationSpeed is seconds per full turn: a value of 4 gives 90° per second, and a
            // negative value spins the other way. A value of 0 is excluded by the check above.
            target.Rotate(0, 0, GetDeltaTime() * 360 / _rotationSpeed);
        }
    }
}
