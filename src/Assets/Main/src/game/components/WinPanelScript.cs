/*
 * Drives a result panel whose background, tint colour and effects follow a type code of "AG",
 * "SG", "HG" or "MG", and plays a timed arrows-and-particles animation. SetBgType picks the sprite
 * and hands a colour to Refresh, which plays the sound, recolours and restarts the brightness
 * effects only when the code differs from the previous call. "MG" also creates a looping particle
 * effect kept in m_HaluzGameObject. ShowAnimationAGCalc arms the animation, Update counts it down
 * and eases the arrows every frame, and HideAnimationAGCalc ends it. OnEnable and OnDisable hide
 * and restore these objects from the stored flags, so the panel can be toggled mid-animation.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.Main.src.game.components
{
  public class WinPanelScript : MonoBehaviour
  {
    public Image _AGAnimArrows;

    public ParticleSystem _AGAnimParticleSystem;

    public Assets.DORDELIX.PointsMove _PointsMove1;

    public Assets.DORDELIX.PointsMove _PointsMove2;

    /// <summary>
    /// True between ShowAnimationAGCalc and HideAnimationAGCalc; OnEnable reads it to restore the
    /// arrows and particles after the panel was switched off.
    /// </summary>
    private bool m_ActiveAGAnim;

    public Sprite BgAgSprite;

    public Sprite BgSgSprite;

    public Sprite BgHgSprite;

    public Sprite BgMgSprite;

    public Image BgImage;

    /// <summary>
    /// Code from the previous Refresh call; it starts null, so the first known code always runs the
    /// change effects.
    /// </summary>
    private string m_LastBgType;

    private bool m_ShowHaluz = false;

    /// <summary>
    /// Seconds left before the particles start; it counts down only while m_ActiveAGAnim is set.
    /// </summary>
    private float m_Timeout;

    /// <summary>
    /// Looping effect created for "MG"; HideHaluz drops the reference, so the next ShowHaluz builds
    /// a fresh one.
    /// </summary>
    private ParticleSystem m_HaluzGameObject;

    public void SetBgType(string bgType)
    {
      switch (bgType)
      {
          case "AG":
              BgImage.sprite = BgAgSprite;
              Refresh(bgType, new Color(1f, 0f, 0f));
              HideHaluz();
              break;
          case "SG":
              BgImage.sprite = BgSgSprite;
              Refresh(bgType, new Color(1f, 1f, 0f));
              HideHaluz();
              break;
          case "HG":
              BgImage.sprite = BgHgSprite;
              Refresh(bgType, new Color(0.4f, 1f, 0.95f));
              HideHaluz();
              break;
          case "MG":
              BgImage.sprite = BgMgSprite;
              Refresh(bgType, new Color(0.15f, 1f, 0.4f));
              ShowHaluz();
              break;
          // Unknown codes get the SG sprite but skip Refresh, so colours and m_LastBgType stay as
          // they were.
          default:
              BgImage.sprite = BgSgSprite;
              HideHaluz();
              break;
      }
    }

    public void ShowAnimationAGCalc(float timeout)
    {

      m_ActiveAGAnim = true;
      m_Timeout = timeout;
      // The arrows start fully transparent and scrolling fast at -10, and Update then eases both
      // values.
      SoundManager.PlaySFX(SoundModel.Instance.AG_prepocet, false);
      _AGAnimArrows.gameObject.SetActive(true);
      _AGAnimArrows.gameObject.GetComponent<InfiniteMove>()._OffsetXSpeed = -10f;
      _AGAnimArrows.color = new Color(_AGAnimArrows.color.r, _AGAnimArrows.color.g, _AGAnimArrows.color.b, 0f);
      _PointsMove1.Reset();
      _PointsMove2.Reset();
    }

    private void Update()
    {
      if (m_ActiveAGAnim)
      {
        m_Timeout -= Time.deltaTime;
      }
      // The activeSelf check makes the clear-and-play happen once per activation instead of
      // restarting every frame after the timeout.
      if (m_ActiveAGAnim && m_Timeout <= 0f && !_AGAnimParticleSystem.gameObject.activeSelf)
      {
        _AGAnimParticleSystem.Clear();
        _AGAnimParticleSystem.Play();
        _AGAnimParticleSystem.gameObject.SetActive(true);
      }
      // Each frame moves the speed 1/40 of the way to -0.7, so -10 becomes -10 + 9.3/40 = -9.7675
      // on the first frame; the alpha climbs toward 0.35 the same way, first step 0.35/40 =
      // 0.00875. The rate is per frame, not per second, and it runs whether or not m_ActiveAGAnim
      // is set.
      _AGAnimArrows.gameObject.GetComponent<InfiniteMove>()._OffsetXSpeed += (-0.7f - _AGAnimArrows.gameObject.GetComponent<InfiniteMove>()._OffsetXSpeed) / 40f;
      _AGAnimArrows.color += (new Color(_AGAnimArrows.color.r, _AGAnimArrows.color.g, _AGAnimArrows.color.b, 0.35f) - _AGAnimArrows.color) / 40f;
    }

    public void HideAnimationAGCalc()
    {
      m_ActiveAGAnim = false;
      _AGAnimParticleSystem.gameObject.SetActive(false);
      _AGAnimArrows.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
      // ShowHaluz only builds the effect when none exists; the existing one is then reactivated
      // after OnDisable hid it.
      if (m_ShowHaluz)
        ShowHaluz();
      if (m_HaluzGameObject != null) {
        m_HaluzGameObject.gameObject.SetActive(true);
      }

      if (m_ActiveAGAnim)
      {
        // Before the timeout the particles stay off, so Update still clears and starts them.
        _AGAnimParticleSystem.gameObject.SetActive(m_Timeout <= 0f);
        _AGAnimArrows.gameObject.SetActive(true);
      }
    }

    private void OnDestroy()
    {
      if (m_HaluzGameObject != null) {
        Destroy (m_HaluzGameObject.gameObject);
        Destroy (_AGAnimParticleSystem.gameObject);
        m_HaluzGameObject = null;
        _AGAnimParticleSystem = null;
      }
    }


    private void OnDisable()
    {
      if (m_HaluzGameObject != null) {
        m_HaluzGameObject.gameObject.SetActive (false);
      }
      _AGAnimParticleSystem.gameObject.SetActive(false);
      _AGAnimArrows.gameObject.SetActive(false);
    }

    private void ShowHaluz()
    {
      if (m_HaluzGameObject == null)
        m_HaluzGameObject = EffectHelper.Instance.ParticleGeneratorAG(gameObject.transform.position,
          new Color(0.15f, 1f, 0.4f));
      m_ShowHaluz = true;
    }

    private void HideHaluz()
    {
      if (m_HaluzGameObject != null)
      {
        // Turning off loop lets the current cycle end instead of cutting it off; the object is no
        // longer tracked here, so OnDisable and OnDestroy leave it alone.
        m_HaluzGameObject.loop = false;
        m_HaluzGameObject = null;
      }
      m_ShowHaluz = false;
    }

    private void Refresh(string bgType, Color color)
    {
      if (m_LastBgType != bgType)
      {
        if ("AG" == bgType)
        {
          SoundManager.PlaySFX(SoundModel.Instance.AG_change, false);
        }
        if ("SG" == bgType)
        {
          SoundManager.PlaySFX(SoundModel.Instance.Sg_change, false);
        }
        if ("HG" == bgType)
        {
          SoundManager.PlaySFX(SoundModel.Instance.Hg_change, false);
        }
        if ("MG" == bgType)
        {
          SoundManager.PlaySFX(SoundModel.Instance.Mg_change, false); 
        }

        _PointsMove1.gameObject.GetComponent<ParticleSystem>().startColor = color;
        _PointsMove2.gameObject.GetComponent<ParticleSystem>().startColor = color;
        _AGAnimParticleSystem.startColor = color;
        _AGAnimArrows.color = new Color(color.r, color.g, color.b, _AGAnimArrows.color.a);
        EffectHelper.Instance.ShowParticlesChangeAG(gameObject.transform.position, color);
        // Passing true includes inactive children. Each animator has its repeat count set to 1
        // while ResetBrightnessAnimation runs, then set back to 0.
        var dynamicMaterialAnimators = GetComponentsInChildren<DynamicMaterialAnimator>(true);
        foreach (var dma in dynamicMaterialAnimators) {
          dma._RepeatsBrightness = 1;
          dma.ResetBrightnessAnimation();
          dma._RepeatsBrightness = 0;
        }
      }
      // Stored after the comparison, so repeated calls with the same code play no sound and change
      // no colours.
      m_LastBgType = bgType;
    }
  }
}
