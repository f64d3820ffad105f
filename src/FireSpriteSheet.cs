using Assets.External_Assets.DORDELIX.core;
using UnityEngine;

/// <summary>
/// Plays a fire animation whose frames are the cells of one texture (an atlas of colCount x
/// rowCount cells, read left to right, top to bottom), by moving its own material's texture window
/// from cell to cell at fps frames per second. The fire shows only while this component is
/// enabled. _setAtlases is false until the cells are worked out and put on the renderer; setting
/// it false makes the next update do that again and start the fire from its first cell.
/// </summary>
[ExecuteInEditMode()]
public class FireSpriteSheet : UpdateInEditor
{
    public const string MAIN_TEX = "_MainTex";

    public int colCount = 4;
    public int rowCount = 4;
    public int totalCells = 16;
    public int fps = 30;

    public bool _setAtlases;

    private RendererWrapper m_renderer;
    private Material m_material;
    private Vector2[] m_offsets;
    private Vector2 m_cellSize;
    private float m_time;
    private int m_lastIndex = -1;

    protected override void OnEnable()
    {
        base.OnEnable();
        SetVisible(true);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        SetVisible(false);
    }

    private void SetVisible(bool visible)
    {
        if (m_renderer == null)
        {
            m_renderer = new RendererWrapper();
            m_renderer.SetGameObject(gameObject);
        }
        m_renderer.SetVisible(visible);
    }

    private void SetAtlases()
    {
        m_cellSize = new Vector2(1.0f / colCount, 1.0f / rowCount);
        m_offsets = new Vector2[totalCells];
        for (int i = 0; i < totalCells; i++)
        {
            // UV space starts at the bottom, so the first row is the top one.
            float u = (i % colCount) * m_cellSize.x;
            float v = 1.0f - m_cellSize.y - (i / colCount) * m_cellSize.y;
            m_offsets[i] = new Vector2(u, v);
        }

        if (m_material == null && m_renderer.IsRendererSupport())
        {
            Material current = m_renderer.GetMaterial();
            m_material = current != null ? new Material(current) : new Material(Shader.Find("Sprites/Default"));
        }
        if (m_material != null)
        {
            m_renderer.SetMaterial(m_material);
            m_material.SetTextureScale(MAIN_TEX, m_cellSize);
        }

        m_time = 0;
        m_lastIndex = -1;
        _setAtlases = true;
    }

    protected override void Update2()
    {
        if (!_setAtlases)
        {
            SetAtlases();
        }
        if (m_material == null || totalCells <= 0)
        {
            return;
        }

        m_time += GetDeltaTime();
        int index = (int)(m_time * fps) % totalCells;
        if (index != m_lastIndex)
        {
            m_material.SetTextureOffset(MAIN_TEX, m_offsets[index]);
            m_lastIndex = index;
        }
    }
}
