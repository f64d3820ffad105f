/*
 * Scrolls a texture on a sprite's material horizontally over time.
 */
using UnityEngine;

public class ShaderTest : UpdateInEditor
{
    public const string K_CONTRAST = "CONTRAST";
    public const string CONTRAST = "_Contrast";

    public const string K_GREY = "GREY";
    public const string GREY = "_Grey";

    public const string K_CLIP = "CLIP";
    public const string CLIP = "_Clip";

    private Material m_material;

    public float posX;
    public int angle = 30;
    [Range(-1f, 1f)]
    public float speed = 10.1f;
    
    // Use this for initialization
    void Start ()
    {
        // sharedMaterial is the asset-level material, so every renderer using it scrolls together.
        m_material = GetComponent<SpriteRenderer>().sharedMaterial;
    }

    // Update is called once per frame
    protected override void Update2 ()
    {
        // posX keeps growing by delta time × speed and is written as the X offset of the _Splat0
        // texture.
        posX += GetDeltaTime() * speed;
        m_material.SetTextureOffset("_Splat0", new Vector2(posX, 0));
    }
}
