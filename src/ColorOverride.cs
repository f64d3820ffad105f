/*
 * Drives a sprite shine and highlight effect by swapping the material on the object's
 * SpriteRenderer or UI Image and writing shader floats into it. SetLight picks the material from
 * the two toggles: a shiny shader whenever shiny is on, the highlight shader when only highlight
 * is on, and a plain sprite material otherwise. Shaders, the gradient texture and the default
 * material are static and loaded once for all instances, while each instance builds its own effect
 * materials on first use. Update2 advances two phase counters that sweep Distortion and Light
 * along sine curves, then pushes the values to the current material.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Assets.External_Assets.DORDELIX.core;

[ExecuteInEditMode]
public class ColorOverride : UpdateInEditor {

    /// <summary>
    /// Shader property names written by UpdateShinyEffect and UpdateHighlightEffect; they have to
    /// match the properties of the shaders loaded in TryInit.
    /// </summary>
    private static string _Value2 = "_Value2";
    private static string _Value3 = "_Value3";
    private static string _Value4 = "_Value4";
    private static string _Value5 = "_Value5";
    private static string _Alpha = "_Alpha";
    private static string _Distortion = "_Distortion";
    private static string _Light = "_Light";


    // Sprite renderer hoặc image để set material
    SpriteRenderer m_spriteRenderer;
    Image m_image;

    [Range(0, 1)]
    public float LightSize = 0.2f;
    [Range(0, 1)]
    public float Intensity = 1f;
    [Header("Shiny")]
    public bool ShinyEffect = false;
    [Range(-1, 1)]
    public float OnlyLight = 0f;
    [Range(-1, 1)]
    public float LightBump = 0f;
    [Range(0, 1f)]
    public float Alpha = 1f;
    [Range(-1.5f, 1.5f)]
    public float Distortion = 1f;
    public bool AutoAnimationShiny = false;
    [Range(0, 10f)]
    public float AutoShinySpeed = 3f * 0.01f;
    [Range(0, 20f)]
    public float ShinyDelay = 0f;
    [Range(0, 20f)]
    public float ShinyStartDelay = 0f;
    public Vector2 DistortionV = new Vector2(1f, 0f);
    /// <summary>
    /// Shiny phase: from 0 to 1.57 it sweeps Distortion, then idles until ShinyDelay more has
    /// passed and wraps to 0.
    /// </summary>
    float m_shinyIterator = 0;
    /// <summary>
    /// Never reset, so the start delay applies only before the first sweep.
    /// </summary>
    float m_shinyStartDelayIterator = 0;

    


    [Header("Highlight")]
    public bool HighlightEffect = false;
    [Range(0, 1f)]
    public float HighLightStrong = 0.65f;
    [Range(-1, 1)]
    public float Light = 0f;

    [Range(0, 10f)]
    public float AutoHighLightSpeed = 0.2f * 0.7f;
    public bool AutoAnimationHighlight = false;
    [Range(0, 20f)]
    public float HighlightDelay = 0;
    /// <summary>
    /// Light moves from LightV.x at phase 0 to LightV.y near 1.57 and back to LightV.x near 3.14.
    /// </summary>
    public Vector2 LightV = new Vector2(0f, 1f);
    [Range(-1, 80)]
    public int HighlightRepeatTimes = -1;
    float m_highlightIterator = 0;

    /// <summary>
    /// Static, so every instance shares these; TryInit fills the texture and shaders while
    /// shaderShinyMultiple is null.
    /// </summary>
    [HideInInspector]
    public static Texture2D shinyMainTex2;
    [HideInInspector]
    public static Shader shaderShinyMultiple;
    [HideInInspector]
    public static Shader shaderShinySingle;
    [HideInInspector]
    public static Shader shaderLight;
    [HideInInspector]
    public static Material materialDefault;

    /// <summary>
    /// Per-instance materials created on first use and destroyed in OnDestroy.
    /// </summary>
    Material m_materialShinyMultiply;
    Material m_materialShinySingle;
    Material m_materialLight;


    void Awake() {
        TryInit();

        if (GetComponent<Image>() == null) {
            m_image = GetComponent<Image>();
        }
    }


    /// <summary>
    /// The references are fetched here, so the first OnEnable, which runs before Start, finds no
    /// target; the call below then applies the material.
    /// </summary>
    void Start() {
        m_spriteRenderer = GetComponent<SpriteRenderer>();
        m_image = GetComponent<Image>();
        SetLight(ShinyEffect, HighlightEffect);
    }



    void OnValidate() {
        TryInit();
        SetLight(ShinyEffect, HighlightEffect);
    }



    /// <summary>
    /// With both toggles on the shiny material is used, and UpdateHighlightEffect then writes
    /// _Light into that shiny material.
    /// </summary>
    public void SetLight(bool shiny, bool highlight) {
        if (shiny && highlight) {
            SetMaterialShiny();
        } else if (shiny) {
            SetMaterialShiny();
        } else if (highlight) {
            SetMaterialLight();
        } else {
            SetMaterialDefault();
        }
    }


    /// <summary>
    /// A sub-texture gets the multiple-variant shader with its atlas UV vector, a whole texture the
    /// single variant; the SpriteRenderer takes priority over the Image.
    /// </summary>
    void SetMaterialShiny() {
        if (m_spriteRenderer != null) {
            if (m_spriteRenderer.IsSubTexture()) {
                TryInitMaterialShinyMultiply();
                m_spriteRenderer.sharedMaterial = m_materialShinyMultiply;
            } else {
                TryInitMaterialShinySingle();
                m_spriteRenderer.sharedMaterial = m_materialShinySingle;
            }
        } else if (m_image != null) {
            if (m_image.IsSubTexture()) {
                TryInitMaterialShinyMultiply();
                m_image.material = m_materialShinyMultiply;
            } else {
                TryInitMaterialShinySingle();
                m_image.material = m_materialShinySingle;
            }
        }
    }


    void SetMaterialLight() {
        if (m_materialLight == null) {
            m_materialLight = new Material(shaderLight);
        }

        if (m_spriteRenderer != null) {
            m_spriteRenderer.sharedMaterial = m_materialLight;
        } else if (m_image != null) {
            m_image.material = m_materialLight;
        }
    }


    void SetMaterialDefault() {

        // Shared by all instances, so OnDestroy does not destroy it.
        if (materialDefault == null) {
            materialDefault = new Material(Shader.Find("Sprites/Default"));
        }
        if (m_spriteRenderer != null) {
            m_spriteRenderer.sharedMaterial = materialDefault;
        } else if (m_image != null) {
            m_image.material = materialDefault;
        }
    }




    void TryInit() {
        if (shaderShinyMultiple == null) {
            shinyMainTex2 = Resources.Load("TSGradient") as Texture2D;
            // Repeat wrap lets the shader sample the gradient outside the 0..1 UV range.
            shinyMainTex2.wrapMode = TextureWrapMode.Repeat;
            shaderShinyMultiple = Shader.Find("ts/ShinyReflectMultiple");
            shaderShinySingle = Shader.Find("ts/ShinyReflectSingle");
            shaderLight = Shader.Find("ts/Highlight");
        }
    }


    void TryInitMaterialShinySingle() {
        if (m_materialShinySingle == null) {
            m_materialShinySingle = new Material(shaderShinySingle);
            m_materialShinySingle.SetTexture("_MainTex2", shinyMainTex2);
        }
    }


    void TryInitMaterialShinyMultiply() {
        if (m_materialShinyMultiply == null) {
            m_materialShinyMultiply = new Material(shaderShinyMultiple);
            m_materialShinyMultiply.SetTexture("_MainTex2", shinyMainTex2);
        }

        // Refreshed on every call, not only at creation, so a changed sprite gets its current
        // atlas vector; with both renderer and image present the image's value is written last.
        if (m_spriteRenderer != null) {
            m_materialShinyMultiply.SetVector("_TexcoordAtlas", m_spriteRenderer.GetUvInAtlasVector4());
        }

        if (m_image != null) {
            m_materialShinyMultiply.SetVector("_TexcoordAtlas", m_image.GetUvInAtlasVector4());
        }
    }


    /// <summary>
    /// Example: phase 0.785 with DistortionV (1, 0) gives sin ≈ 0.707 and Distortion ≈ 0.29. From
    /// 1.57 Distortion keeps its last value until the phase reaches ShinyDelay + 1.57. Shiny values
    /// are written on every call while ShinyEffect is on, animated or not.
    /// </summary>
    protected override void Update2() {
        if (ShinyEffect) {
            if (AutoAnimationShiny) {
                m_shinyStartDelayIterator += AutoShinySpeed * GetDeltaTime();
                if (m_shinyStartDelayIterator > ShinyStartDelay) {
                    m_shinyIterator += AutoShinySpeed * GetDeltaTime();

                    if (m_shinyIterator / 1.57f >= 1) {
                        if (m_shinyIterator >= ShinyDelay + 1.57f) {
                            m_shinyIterator = 0;
                        }
                    } else {
                        Distortion = Mathf.Lerp(DistortionV.x, DistortionV.y, Mathf.Sin(m_shinyIterator));
                    }
                }

            }
            UpdateShinyEffect();
        }
        if (HighlightEffect) {
            if (AutoAnimationHighlight) {
                // Example: with 2, two wraps bring it to 0, the condition fails and Light keeps
                // its last value.
                if (HighlightRepeatTimes > 0 || HighlightRepeatTimes <= -1) {
                    m_highlightIterator += AutoHighLightSpeed * GetDeltaTime();
                    if (m_highlightIterator / 3.14f >= 1) {
                        if (m_highlightIterator >= HighlightDelay + 3.14f) {
                            m_highlightIterator = 0;
                            HighlightRepeatTimes--;
                        }
                    } else {
                        Light = Mathf.Lerp(LightV.x, LightV.y, Mathf.Sin(m_highlightIterator));
                    }

                    UpdateHighlightEffect();
                }
            }
        } else {
            // Turning HighlightEffect off writes Light 0 once, so the material keeps no highlight.
            if (Light != 0) {
                Light = 0;
                UpdateHighlightEffect();
            }
        }



    }


    /// <summary>
    /// Sets the phase from outside and applies it at once, ignoring the repeat count; SineTime 1.57
    /// gives sin ≈ 1 and Light ≈ LightV.y.
    /// </summary>
    public void LightIterator(float SineTime) {
        m_highlightIterator = SineTime;
        Light = Mathf.Lerp(LightV.x, LightV.y, Mathf.Sin(m_highlightIterator));
        UpdateHighlightEffect();
    }



    /// <summary>
    /// Light 1 with the default HighLightStrong 0.65 writes 0.65, into whichever material the
    /// renderer holds now.
    /// </summary>
    void UpdateHighlightEffect() {
        if (m_spriteRenderer != null) {
            m_spriteRenderer.sharedMaterial.SetFloat(_Light, Light * HighLightStrong);
        } else if (m_image != null) {
            m_image.material.SetFloat(_Light, Light * HighLightStrong);
        }
    }

    void UpdateShinyEffect() {
        if (m_spriteRenderer != null) {
            m_spriteRenderer.sharedMaterial.SetFloat(_Value2, LightSize);
            m_spriteRenderer.sharedMaterial.SetFloat(_Value3, Intensity);
            m_spriteRenderer.sharedMaterial.SetFloat(_Value4, OnlyLight);
            m_spriteRenderer.sharedMaterial.SetFloat(_Value5, LightBump);
            m_spriteRenderer.sharedMaterial.SetFloat(_Alpha, Alpha);
            m_spriteRenderer.sharedMaterial.SetFloat(_Distortion, Distortion);
        } else if (m_image != null) {
            m_image.material.SetFloat(_Value2, LightSize);
            m_image.material.SetFloat(_Value3, Intensity);
            m_image.material.SetFloat(_Value4, OnlyLight);
            m_image.material.SetFloat(_Value5, LightBump);
            m_image.material.SetFloat(_Alpha, Alpha);
            m_image.material.SetFloat(_Distortion, Distortion);
        }
    }

    /// <summary>
    /// Restores the default look when the component goes away, so the renderer does not keep the
    /// effect material, and destroys this instance's own materials.
    /// </summary>
    void OnDestroy() {
        SetMaterialDefault();
        DestroyImmediate(m_materialShinyMultiply);
        DestroyImmediate(m_materialShinySingle);
        DestroyImmediate(m_materialLight);
    }

    /// <summary>
    /// Reverts to the default material; the effect materials are kept for SetLight in OnEnable to
    /// reuse.
    /// </summary>
    protected override void OnDisable() {
        base.OnDisable();
        SetMaterialDefault();
    }


    protected override void OnEnable() {
        base.OnEnable();
        SetLight(ShinyEffect, HighlightEffect);
    }

}
