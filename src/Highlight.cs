/*
 * Animates a shine and a highlight on a SpriteRenderer or UI Image by swapping its material and
 * writing shader floats, with timing delegated to two ProgressTWithSequence objects, one per
 * effect. TryInitAndRefresh loads the static shaders and gradient once, creates both sequences on
 * its first call and pushes the inspector timing fields into them on every call, so Awake,
 * OnValidate and the Reset methods all refresh them. Update2 asks each unfinished sequence for a
 * phase, maps it through a sine or cosine into Distortion and Light, then writes them to the
 * material SetLight chose.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils.time;

[ExecuteInEditMode]
public class Highlight : UpdateInEditor {

    /// <summary>
    /// Shader property names; they must match the properties of the shaders loaded in
    /// TryInitAndRefresh.
    /// </summary>
    private const string _Value2 = "_Value2";
    private const string _Value3 = "_Value3";
    private const string _Value4 = "_Value4";
    private const string _Value5 = "_Value5";
    private const string _Alpha = "_Alpha";
    private const string _Distortion = "_Distortion";
    private const string _Light = "_Light";


    // Sprite renderer hoặc image để set material
    SpriteRenderer m_spriteRenderer;
    Image m_image;


    [Header("Shiny")]
    public bool ShinyEffect = false;
    [Range(0, 1)]
    public float LightSize = 0.25f;
    [Range(0, 1)]
    public float Intensity = 1f;
    [Range(-1, 1)]
    public float OnlyLight = 0f;
    [Range(-1, 1)]
    public float LightBump = 0.18f;
    [Range(0, 1f)]
    public float Alpha = 1f;
    [Range(-1.5f, 1.5f)]
    public float Distortion = 1f;

    public bool AutoAnimationShiny = false;
    [Range(0, 10f)]
    public float _autoShinySpeed = 1.45f;
    /// <summary>
    /// These, with _timesShiny, go to the shiny sequence's SetSettings as times, delay, first
    /// delay, repeat count and sequence delay.
    /// </summary>
    public float _firstDelayShiny = 0;
    public float _delayShiny = 0;
    public int _repeatSequenceShinyt = 0;
    public float _timesSequenceDelayShiny = 0;
    /// <summary>
    /// Distortion starts at DistortionV.x in Awake and returns to it when the sequence completes.
    /// </summary>
    public Vector2 DistortionV = new Vector2(1.15f, -0.06f);
    public int _timesShiny = -1;

    [Header("Highlight")]
    public bool HighlightEffect = false;
    [Range(0, 1f)]
    public float HighLightStrong = 0.65f;
    /// <summary>
    /// 0 gives a sine bump from LightV.x up to LightV.y and back; 1 gives a quarter cosine that
    /// starts at LightV.y and falls to LightV.x.
    /// </summary>
    [Range(0, 1)]
    public int _highlightType = 0;
    [Range(-1, 1)]
    public float Light = 0f;
    [Range(0.02f, 3f)]
    public float _autoSpeedHightlight = 1f;
    /// <summary>
    /// Passed with the highlight fields below to the highlight sequence's SetSettings in the same
    /// order as the shiny ones.
    /// </summary>
    public int _timesHighlight = -1;

    public bool _autoAnimationHighlight = false;
    public float _firstDelayHighlight = 0;
    public float _delayHighLight = 0;
    public int _repeatSequenceHighlight = 0;
    public float _timesSequenceDelayHighlight = 0;
    public Vector2 LightV = new Vector2(0f, 1f);
    

    /// <summary>
    /// Static and shared by every instance; loaded while shaderShinyMultiple is null.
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

    Material m_materialShinyMultiply;
    Material m_materialShinySingle;
    Material m_materialLight;
    /// <summary>
    /// Both are created together, guarded only by the null check on m_shinySequence.
    /// </summary>
    ProgressTWithSequence m_shinySequence;
    ProgressTWithSequence m_hightlightSequence;

    /// <summary>
    /// References are resolved here, before OnEnable, so its SetLight already has a target; the
    /// Image is looked up only without a SpriteRenderer, so at most one is set.
    /// </summary>
    void Awake() {
        TryInitAndRefresh();
        Light = LightV.x;
        Distortion = DistortionV.x;
        m_spriteRenderer = GetComponent<SpriteRenderer>();
        if (m_spriteRenderer == null) {
            m_image = GetComponent<Image>();
        }
    }


    void Start() {
        SetLight(ShinyEffect, HighlightEffect);
    }

    void OnValidate() {
        TryInitAndRefresh();
        SetLight(ShinyEffect, HighlightEffect);
    }

    /// <summary>
    /// Current settings are pushed before the reset so the restarted sequence uses them.
    /// </summary>
    public void ResetHighlight() {
        TryInitAndRefresh();
        if (m_hightlightSequence != null) {
            m_hightlightSequence.Reset(true);
        }
    }
    public void ResetShiny() {
        TryInitAndRefresh();
        if (m_shinySequence != null) {
            m_shinySequence.Reset(true);
        }
    }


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
    /// A sub-texture gets the multiple-variant shader with its atlas UV vector; a whole texture
    /// gets the single variant.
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

        if (materialDefault == null) {
            // Shared by all instances, so OnDestroy does not destroy it.
            materialDefault = new Material(Shader.Find("Sprites/Default"));
        }
        if (m_spriteRenderer != null) {
            m_spriteRenderer.sharedMaterial = materialDefault;
        } else if (m_image != null) {
            m_image.material = materialDefault;
        }
    }





    void TryInitAndRefresh() {
        if (shaderShinyMultiple == null) {
            shinyMainTex2 = Resources.Load("TSGradient") as Texture2D;
            // Repeat wrap lets the shader sample the gradient outside the 0..1 UV range.
            shinyMainTex2.wrapMode = TextureWrapMode.Repeat;
            shaderShinyMultiple = Shader.Find("ts/ShinyReflectMultiple");
            shaderShinySingle = Shader.Find("ts/ShinyReflectSingle");
            shaderLight = Shader.Find("ts/Highlight");
        }

        if (m_shinySequence == null) {
            m_shinySequence = new ProgressTWithSequence();
            m_hightlightSequence = new ProgressTWithSequence();
        }

        // Applied on every call so inspector edits reach the sequences through OnValidate.
        m_hightlightSequence.SetSettings(_timesHighlight, _delayHighLight, _firstDelayHighlight, _repeatSequenceHighlight,
            _timesSequenceDelayHighlight);
        m_shinySequence.SetSettings(_timesShiny, _delayShiny, _firstDelayShiny, _repeatSequenceShinyt, _timesSequenceDelayShiny);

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

        // Rewritten on every call so the current sprite's atlas vector is used.
        if (m_spriteRenderer != null) {
            m_materialShinyMultiply.SetVector("_TexcoordAtlas", m_spriteRenderer.GetUvInAtlasVector4());
        }

        if (m_image != null) {
            m_materialShinyMultiply.SetVector("_TexcoordAtlas", m_image.GetUvInAtlasVector4());
        }
    }


    /// <summary>
    /// Shiny example: a phase of 0.5 with DistortionV (1.15, -0.06) gives sin(0.785) ≈ 0.707 and
    /// Distortion ≈ 0.29; a phase of 1 reaches about DistortionV.y. Shiny values are written on
    /// every call while ShinyEffect is on, animated or not.
    /// </summary>
    protected override void Update2() {

        if (ShinyEffect) {
            if (AutoAnimationShiny) {
                if (m_shinySequence.IsCompleted()) {
                    Distortion = DistortionV.x;
                } else {
                    float sine = m_shinySequence.Update(GetDeltaTime() / _autoShinySpeed, GetDeltaTime());
                    Distortion = Mathf.Lerp(DistortionV.x, DistortionV.y, Mathf.Sin(sine * 1.57079f));
                }
            }
            UpdateShinyEffect();
        }
        if (HighlightEffect) {
            if (_autoAnimationHighlight) {
                if (m_hightlightSequence.IsCompleted()) {
                    // A finished highlight sequence rests at LightV.x, where each cycle ends.
                    Light = LightV.x;
                } else {
                    float deltaTime = GetDeltaTime();
                    // _autoSpeedHightlight is the cycle's length in seconds; its range keeps it
                    // above zero.
                    float sine = m_hightlightSequence.Update(deltaTime / _autoSpeedHightlight,deltaTime);
                    // Phase 0.5 with LightV (0, 1): type 0 gives sin(1.57) ≈ 1 so Light ≈ 1; type
                    // 1 gives cos(0.785) ≈ 0.707 so Light ≈ 0.71.
                    if (_highlightType == 0) {
                        Light = Mathf.Lerp(LightV.x, LightV.y, Mathf.Sin(sine * 3.1415f));
                    } else {
                        Light = Mathf.Lerp(LightV.x, LightV.y, Mathf.Cos(sine * 1.57079f));
                    }

                }
            }
            // Written on every call while HighlightEffect is on, even without animation, so a
            // Light set by hand reaches the shader.
            UpdateHighlightEffect();
        } else {
            // Turning HighlightEffect off writes Light 0 once, so the material keeps no highlight.
            if (Light != 0) {
                Light = 0;
                UpdateHighlightEffect();
            }
        }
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
    /// The default material is assigned before the effect materials are destroyed, so the renderer
    /// is not left holding a destroyed one; the shared default is kept.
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
        SetLight(ShinyEffect, HighlightEffect);
        base.OnEnable();
    }
}
