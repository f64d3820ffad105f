using Assets.External_Assets.DORDELIX.core;
using UnityEngine;

/// <summary>
/// Gives its object a material of its own, a copy of the one it was drawn with, whose grey and
/// alpha the game sets: SetGrey(1) shows the sprite in greys, SetAlpha fades it. The copy is drawn
/// while this component is enabled; disabling it puts the original material back.
/// </summary>
public class DynamicMaterial : MonoBehaviour
{
    public const string GREY = "_Grey";
    public const string ALPHA = "_Alpha";

    private RendererWrapper m_renderer;
    private Material m_originalMaterial;
    private Material m_material;

    void Awake()
    {
        Init();
    }

    void OnEnable()
    {
        Init();
        m_renderer.SetMaterial(GetMaterial());
    }

    void OnDisable()
    {
        if (m_renderer.GetMaterial() == m_material)
        {
            m_renderer.SetMaterial(m_originalMaterial);
        }
    }

    /// <summary>
    /// Callers may set values before this object first becomes active, so the renderer and the
    /// material are looked up on first need.
    /// </summary>
    private void Init()
    {
        if (m_renderer == null)
        {
            m_renderer = new RendererWrapper();
            m_renderer.SetGameObject(gameObject);
            m_originalMaterial = m_renderer.GetMaterial();
        }
    }

    /// <summary>
    /// This object's own material; it starts not grey and fully opaque.
    /// </summary>
    public Material GetMaterial()
    {
        Init();
        if (m_material == null)
        {
            m_material = m_originalMaterial != null
                ? new Material(m_originalMaterial)
                : new Material(Shader.Find("Sprites/Default"));
            m_material.SetFloat(GREY, 0f);
            m_material.SetFloat(ALPHA, 1f);
        }
        return m_material;
    }

    /// <summary>
    /// 0 keeps the colours, 1 is fully grey.
    /// </summary>
    public void SetGrey(float grey)
    {
        GetMaterial().SetFloat(GREY, Mathf.Clamp01(grey));
    }

    /// <summary>
    /// 0 is invisible, 1 fully opaque.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        GetMaterial().SetFloat(ALPHA, Mathf.Clamp01(alpha));
    }
}
