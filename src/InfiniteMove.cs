using Assets.External_Assets.DORDELIX.core;
using UnityEngine;

/// <summary>
/// Scrolls its object's texture sideways without end: _OffsetX (in texture widths) moves by
/// _OffsetXSpeed each second and the repeating texture is drawn shifted by it, at brightness
/// _Brightness (1 = as drawn). The object gets a material of its own for this.
/// </summary>
public class InfiniteMove : UpdateInEditor
{
    public const string MAIN_TEX = "_MainTex";
    public const string BRIGHTNESS = "_Brightness";

    public float _OffsetX;
    public float _OffsetXSpeed = 1f;
    public float _Brightness = 1f;

    private RendererWrapper m_renderer;
    private Material m_material;

    void Start()
    {
        m_renderer = new RendererWrapper();
        m_renderer.SetGameObject(gameObject);
        if (m_renderer.IsRendererSupport())
        {
            Material current = m_renderer.GetMaterial();
            m_material = current != null ? new Material(current) : new Material(Shader.Find("Sprites/Default"));
            m_renderer.SetMaterial(m_material);
        }
    }

    protected override void Update2()
    {
        _OffsetX += _OffsetXSpeed * GetDeltaTime();

        if (m_material != null)
        {
            m_material.SetTextureOffset(MAIN_TEX, new Vector2(_OffsetX, 0));
            m_material.SetFloat(BRIGHTNESS, _Brightness);
        }
    }
}
