using UnityEngine;

/// <summary>
/// Flashes the brightness of its object's DynamicMaterial: each flash rises from
/// _BrightnessV.x to _BrightnessV.y and falls back over _BrightnessDuration seconds.
/// ResetBrightnessAnimation starts _RepeatsBrightness flashes (negative: endless); the count is
/// taken at that call, so changing the field later affects only the next reset.
/// </summary>
[RequireComponent(typeof(DynamicMaterial))]
public class DynamicMaterialAnimator : UpdateInEditor
{
    public const string BRIGHTNESS = "_Brightness";

    [Header("Brightness")]
    public int _RepeatsBrightness = 1;
    public float _BrightnessDuration = 0.5f;
    public Vector2 _BrightnessV = new Vector2(1f, 2f);

    private DynamicMaterial m_dynamicMaterial;
    private int m_flashesLeft;
    private float m_flashTime;

    void Start()
    {
        ResetBrightnessAnimation();
    }

    public void ResetBrightnessAnimation()
    {
        m_flashesLeft = _RepeatsBrightness;
        m_flashTime = 0;
    }

    protected override void Update2()
    {
        if (m_flashesLeft == 0)
        {
            return;
        }

        if (m_dynamicMaterial == null)
        {
            // As Unity's RequireComponent would have, the material component is added when missing.
            m_dynamicMaterial = GetComponent<DynamicMaterial>() ?? gameObject.AddComponent<DynamicMaterial>();
        }

        m_flashTime += GetDeltaTime();
        float t = m_flashTime / _BrightnessDuration;
        if (t >= 1)
        {
            // A flash ends back at rest brightness.
            t = 1;
            m_flashTime = 0;
            if (m_flashesLeft > 0)
            {
                m_flashesLeft--;
            }
        }

        // Half a sine: rest, peak at mid-flash, rest again.
        float brightness = Mathf.Lerp(_BrightnessV.x, _BrightnessV.y, Mathf.Sin(t * 3.1415f));
        m_dynamicMaterial.GetMaterial().SetFloat(BRIGHTNESS, brightness);
    }
}
