/*
 * Applies shiny and highlight shader effects to a SpriteRenderer or, failing that, a UI Image,
 * also in edit mode. SetLight picks one material: a shiny variant, the highlight material, or the
 * shared default sprite material. Update2 then pushes inspector values into that material's float
 * properties each update. Optional auto-animation advances two ProgressTWithSequence objects to
 * drive Distortion and Light. Shaders, the gradient texture and the default material are static
 * and shared by all instances, while the three effect materials belong to one instance and are
 * destroyed with it.
 */
using System;
using UnityEngine;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.DORDELIX.core;
using UnityEngine.UI;
using Random = UnityEngine.Random;

[ExecuteInEditMode]
public class Highlight2 : UpdateInEditor
{
    /// <summary>
    /// Only one of these is used: Awake looks up m_image only when there is no SpriteRenderer, and
    /// every material method checks m_spriteRenderer first.
    /// </summary>
    private SpriteRenderer m_spriteRenderer;
    private Image m_image;

    [Header("Shiny")]
    public bool ShinyEffect;

    [Range(0, 1f)]
    public float LightSize = 0.25f;
    [Range(0, 1f)]
    public float Intensity = 1f;
    [Range(-1f, 1f)]
    public float LightBump = 0.18f;

    [Range(-1f, 1f)]
    public float OnlyLight;
    [Range(0f, 1f)]
    public float Alpha = 1f;

    [Range(-1.5f, 1.5f)]
    public float Distortion;
    public Vector2 DistortionV = new Vector2(1.15f, -0.06f);

    public bool AutoAnimationShiny;
    [Range(0, 10)]
    public float _autoShinySpeed = 1.45f;

    public float _firstDelayShiny = 0;
    public float _delayShiny;

    public int _repeatSequenceShinyt;
    public int _timesShiny = -1;
    public float _timesSequenceDelayShiny;

    [Header("Highlight")]
    public bool HighlightEffect;
    [Range(0, 1f)]
    public int _highlightType = 0;

    [Range(0, 1f)]
    public float HighLightStrong = 0.65f;
    [Range(-1, 1f)]
    public float Light;
    /// <summary>
    /// Only Light is animated by this effect; x is its resting value and y the far end of its
    /// animation.
    /// </summary>
    public Vector2 LightV = new Vector2(0, 1);

    public bool _autoAnimationHighlight = false;
    [Range(0.02f, 3)]
    public float _autoSpeedHightlight = 1.0f;

    public float _firstDelayHighlight = 0;
    public float _delayHighLight;

    public int _repeatSequenceHighlight;
    public int _timesHighlight = -1;
    public float _timesSequenceDelayHighlight;

    //static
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
    /// Created lazily when first selected and destroyed in OnDestroy; unlike materialDefault they
    /// are never shared.
    /// </summary>
    private Material m_materialShinyMultiply;
    private Material m_materialShinySingle;
    private Material m_materialLight;

    /// <summary>
    /// Shader property names written by UpdateShinyEffect and UpdateHighlightEffect.
    /// </summary>
    private const string _Value2 = "_Value2";
    private const string _Value3 = "_Value3";
    private const string _Value4 = "_Value4";
    private const string _Value5 = "_Value5";
    private const string _Alpha = "_Alpha";
    private const string _Distortion = "_Distortion";
    private const string _Light = "_Light";

    private ProgressTWithSequence m_shinySequence;
    private ProgressTWithSequence m_hightlightSequence;

    void Awake()
    {
        // Loads the shared shaders and creates the sequences before anything can select a
        // material. Light and Distortion then start from their resting x values.
        TryInitAndRefresh();

        Light = LightV.x;
        Distortion = DistortionV.x;

        m_spriteRenderer = GetComponent<SpriteRenderer>();
        if (m_spriteRenderer == null)
        {
            m_image = GetComponent<Image>();
        }
    }

    // Use this for initialization
    void Start()
    {
        SetLight(ShinyEffect, HighlightEffect);
    }

    /// <summary>
    /// Runs on inspector edits, so new sequence settings and effect flags take effect at once. If
    /// no renderer has been found yet, the material methods assign nothing to a renderer.
    /// </summary>
    void OnValidate()
    {
        TryInitAndRefresh();
        SetLight(ShinyEffect, HighlightEffect);
    }


    /// <summary>
    /// Refreshes the settings first, so the reset sequence uses the current inspector values.
    /// </summary>
    public void ResetHighlight()
    {
        TryInitAndRefresh();
        if (m_hightlightSequence != null) m_hightlightSequence.Reset(true);
    }

    public void ResetShiny()
    {
        TryInitAndRefresh();
        if (m_shinySequence != null) m_shinySequence.Reset(true);
    }

    /// <summary>
    /// Shiny takes precedence: with both flags on, the shiny material is chosen, and Update2 still
    /// writes _Light to whichever material is current.
    /// </summary>
    public void SetLight(bool shiny, bool highlight)
    {
        if (shiny && highlight)
        {
            SetMaterialShiny();
        }
        else if (shiny)
        {
            SetMaterialShiny();
        }
        else if (highlight)
        {
            SetMaterialLight();
        }
        else
        {
            SetMaterialDefault();
        }
    }

    private void SetMaterialShiny()
    {
        if (m_spriteRenderer != null)
        {
            // Sprites that IsSubTexture reports as sub-textures get the Multiple shader, which is
            // also given the sprite's atlas UV rect; the rest use the Single shader.
            if (m_spriteRenderer.IsSubTexture())
            {
                TryInitMaterialShinyMultiply();
                m_spriteRenderer.sharedMaterial = m_materialShinyMultiply;
            }                            
            else
            {
                TryInitMaterialShinySingle();
                m_spriteRenderer.sharedMaterial = m_materialShinySingle;
            }
        }
        else if (m_image != null)
        {
            if (m_image.IsSubTexture())
            {
                TryInitMaterialShinyMultiply();
                m_image.material = m_materialShinyMultiply;
            }
            else
            {
                TryInitMaterialShinySingle();
                m_image.material = m_materialShinySingle;
            }
        }
    }

    private void SetMaterialLight()
    {
        if (m_materialLight == null) m_materialLight = new Material(shaderLight);

        if (m_spriteRenderer != null)
        {
            m_spriteRenderer.sharedMaterial = m_materialLight;
        }
        else if (m_image != null)
        {
            m_image.material = m_materialLight;
        }
    }

    private void SetMaterialDefault()
    {
        // Shared by all instances and never destroyed here; OnDestroy and OnDisable both fall back
        // to it.
        if (materialDefault == null) materialDefault = new Material(Shader.Find("Sprites/Default"));

        if (m_spriteRenderer != null)
        {
            m_spriteRenderer.sharedMaterial = materialDefault;
        }
        else if (m_image != null)
        {
            m_image.material = materialDefault;
        }
    }

    private void TryInitAndRefresh()
    {
        // Only shaderShinyMultiple is tested, because all four statics are assigned in the same
        // block. Repeat wrapping lets the gradient tile when the shader samples outside 0..1.
        if (shaderShinyMultiple == null)
        {
            shinyMainTex2 = Resources.Load("TSGradient") as Texture2D;
            shinyMainTex2.wrapMode = TextureWrapMode.Repeat;

            shaderShinyMultiple = Shader.Find("ts/ShinyReflectMultiple");
            shaderShinySingle = Shader.Find("ts/ShinyReflectSingle");
            shaderLight = Shader.Find("ts/Highlight");
        }

        // Both sequences are created together, so checking one is enough.
        if (m_shinySequence == null)
        {
            m_shinySequence = new ProgressTWithSequence();
            m_hightlightSequence = new ProgressTWithSequence();
        }

        // Settings are pushed on every call, not only on creation, so OnValidate and the Reset
        // methods always apply the latest inspector values.
        m_hightlightSequence.SetSettings(_timesHighlight, _delayHighLight, _firstDelayHighlight, _repeatSequenceHighlight, _timesSequenceDelayHighlight);
        m_shinySequence.SetSettings(_timesShiny, _delayShiny, _firstDelayShiny, _repeatSequenceShinyt, _timesSequenceDelayShiny);
    }

    private void TryInitMaterialShinySingle()
    {
        if (m_materialShinySingle == null)
        {
            m_materialShinySingle = new Material(shaderShinySingle);
            m_materialShinySingle.SetTexture("_MainTex2", shinyMainTex2);
        }
    }

    private void TryInitMaterialShinyMultiply()
    {
        if (m_materialShinyMultiply == null)
        {
            m_materialShinyMultiply = new Material(shaderShinyMultiple);
            m_materialShinyMultiply.SetTexture("_MainTex2", shinyMainTex2);
        }

        // The atlas vector is refreshed on every selection, even for an existing material, so it
        // follows the sprite or image shown at that moment.
        if (m_spriteRenderer != null)
        {
            m_materialShinyMultiply.SetVector("_TexcoordAtlas", m_spriteRenderer.GetUvInAtlasVector4());
        }

        if (m_image != null)
        {
            m_materialShinyMultiply.SetVector("_TexcoordAtlas", m_image.GetUvInAtlasVector4());
        }
    }

    protected override void Update2()
    {
        if (ShinyEffect)
        {
            if (AutoAnimationShiny)
            {
                if (m_shinySequence.IsCompleted())
                {
                    Distortion = DistortionV.x;
                }
                else
                {
                    // The first argument is delta time scaled by speed and the second is the raw
                    // delta; the returned progress feeds the easing below.
                    float progress = m_shinySequence.Update(
                        GetDeltaTime() / _autoShinySpeed,
                        GetDeltaTime()
                        );

                    // An ease-out by sin(progress·π/2). With the default DistortionV (1.15, -0.06)
                    // and progress 0.5, sin is about 0.707, so Distortion ≈ 1.15 − 0.707·1.21 ≈
                    // 0.294.
                    Distortion = Mathf.Lerp(DistortionV.x, DistortionV.y, Mathf.Sin(progress * 1.57079f));
                }
            }

            UpdateShinyEffect();
        }

        if (HighlightEffect)
        {
            if (_autoAnimationHighlight)
            {
                if (m_hightlightSequence.IsCompleted())
                {
                    Light = LightV.x;
                }
                else
                {
                    float deltaTime = GetDeltaTime();
                    float progress = m_hightlightSequence.Update(
                        deltaTime / _autoSpeedHightlight
                        , deltaTime
                        );

                    // Type 0 is a pulse: sin(progress·π) goes from x up to y and back to x. Any
                    // other type starts at y and falls to x along cos(progress·π/2). With LightV
                    // (0, 1) and progress 0.5, type 0 gives 1.0, while the other gives about
                    // 0.707.
                    if (_highlightType == 0)
                    {
                        Light = Mathf.Lerp(LightV.x, LightV.y, Mathf.Sin(progress * 3.1415f));
                    }
                    else
                    {
                        Light = Mathf.Lerp(LightV.x, LightV.y, Mathf.Cos(progress * 1.57079f));
                    }
                }
            }

            UpdateHighlightEffect();
        }
        else if (Light != 0)
        {
            Light = 0;
            UpdateHighlightEffect();
        }
    }

    private void UpdateHighlightEffect()
    {
        if (m_spriteRenderer != null)
        {
            // The shader receives the scaled value; Light 1 with HighLightStrong 0.65 sends 0.65.
            m_spriteRenderer.sharedMaterial.SetFloat(_Light, Light * HighLightStrong);
        }
        else if (m_image != null)
        {
            m_image.material.SetFloat(_Light, Light * HighLightStrong);
        }
    }

    private void UpdateShinyEffect()
    {
        if (m_spriteRenderer != null)
        {
            // These are written to whichever material is currently assigned, which is the shiny
            // material when SetLight chose it.
            m_spriteRenderer.sharedMaterial.SetFloat(_Value2, LightSize);
            m_spriteRenderer.sharedMaterial.SetFloat(_Value3, Intensity);
            m_spriteRenderer.sharedMaterial.SetFloat(_Value4, OnlyLight);
            m_spriteRenderer.sharedMaterial.SetFloat(_Value5, LightBump);
            m_spriteRenderer.sharedMaterial.SetFloat(_Alpha, Alpha);
            m_spriteRenderer.sharedMaterial.SetFloat(_Distortion, Distortion);
        }
        else if (m_image != null)
        {
            m_image.material.SetFloat(_Value2, LightSize);
            m_image.material.SetFloat(_Value3, Intensity);
            m_image.material.SetFloat(_Value4, OnlyLight);
            m_image.material.SetFloat(_Value5, LightBump);
            m_image.material.SetFloat(_Alpha, Alpha);
            m_image.material.SetFloat(_Distortion, Distortion);
        }
    }

    /// <summary>
    /// The renderer is put back on the default material, and this instance's own materials are
    /// destroyed with it.
    /// </summary>
    void OnDestroy()
    {
        SetMaterialDefault();
        DestroyImmediate(m_materialShinyMultiply);
        DestroyImmediate(m_materialShinySingle);
        DestroyImmediate(m_materialLight);
    }
    protected override void OnDisable()
    {
        base.OnDisable();

        // While the component is disabled, the renderer shows the plain default material; OnEnable
        // selects the effect material again.
        SetMaterialDefault();
    }

    protected override void OnEnable()
    {
        // The material is chosen before the base OnEnable runs.
        SetLight(ShinyEffect, HighlightEffect);

        base.OnEnable();
    }
}
