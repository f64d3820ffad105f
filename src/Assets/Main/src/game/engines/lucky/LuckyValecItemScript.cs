/*
 * Drives one reel cell that shows a symbol sprite and plays its win animation, and also defines a
 * serializable record for a winning line. SetType stores the code and picks the sprite. For
 * Scatter, the feature sprite is used only when the cell is static, so SetIsStatic has to run
 * before SetType. Animate builds a DOTween sequence on Image. At time zero it un-dims the sprite,
 * shows the Ramcek frame, plays a sound for the last item of a line and turns on the shine for
 * Wild, Scatter and Symbol8. It then runs a scale effect. StopAnimation kills that sequence by its
 * target, resets the scale, hides the frame and reapplies the sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Main.src.app.model;
using DG.Tweening;
using Assets.Main.src.app.components;

namespace Assets.Main.src.game.engines.lucky {
[System.Serializable]
public class LuckyValecItemScript : UnityEngine.MonoBehaviour, IValecItemScript {


    #region exported vars
    public Sprite Symbol1Sprite;
    public Sprite Symbol2Sprite;
    public Sprite Symbol3Sprite;
    public Sprite Symbol4Sprite;
    public Sprite Symbol5Sprite;
    public Sprite Symbol6Sprite;
    public Sprite Symbol7Sprite;
    public Sprite Symbol8Sprite;
    public Sprite WildSprite;
    public Sprite ScatterSprite;
    /// <summary>
    /// Used in place of ScatterSprite for code 10 when _isStatic is true at the time SetType runs.
    /// </summary>
    public Sprite ScatterFeatureSprite;
    public SpriteRenderer ImageRenderer;
    public GameObject Image;
    public GameObject Ramcek;
    #endregion

    /// <summary>
    /// Holds a symbol code from LuckySymbols; any value outside 1 to 10 leaves the renderer with no
    /// sprite.
    /// </summary>
    public int _type { get; set; }

    /// <summary>
    /// Autokill is off, so the sequence survives its own completion until StopAnimation kills it
    /// through its Image target.
    /// </summary>
    private Sequence _tweenSequence;
    public GameObject ShineAnimation;

    public bool _isStatic { get; set; }

    public GameObject Item { get; set; }



    void Awake() {
        Item = gameObject;
        _isStatic = false;
    }


    // Use this for initialization
    void Start() {


        // The shine stays hidden until ShowSpecialEffect turns it on during a win animation.
        ShineAnimation.SetActive(false);
    }

    public void SetIsStatic(bool isStatic) {
        _isStatic = isStatic;
        // Static cells draw at sorting order 6, one above moving cells at 5, so they render on top
        // when sprites overlap. The sprite is not re-picked here, so a Scatter only switches to
        // its feature sprite on the next SetType.
        ImageRenderer.sortingOrder = _isStatic ? 6 : 5;


    }

    #region IValec item

    /// <summary>
    /// initParams is not read; only the code selects the sprite.
    /// </summary>
    public void SetType(int type, params object[] initParams) {

        _type = type;

        switch (type) {
            case 1: ImageRenderer.sprite = Symbol1Sprite; break;
            case 2: ImageRenderer.sprite = Symbol2Sprite; break;
            case 3: ImageRenderer.sprite = Symbol3Sprite; break;
            case 4: ImageRenderer.sprite = Symbol4Sprite; break;
            case 5: ImageRenderer.sprite = Symbol5Sprite; break;
            case 6: ImageRenderer.sprite = Symbol6Sprite; break;
            case 7: ImageRenderer.sprite = Symbol7Sprite; break;
            case 8: ImageRenderer.sprite = Symbol8Sprite; break;
            case 9: ImageRenderer.sprite = WildSprite; break;
            case 10: ImageRenderer.sprite = _isStatic ? ScatterFeatureSprite : ScatterSprite; break;
            default: ImageRenderer.sprite = null; break;
        }


    }

    private void ShowRamcek(bool show, Color lineColor) {
        Ramcek.SetActive(show);
    }

    /// <summary>
    /// type, itemOrder, itemsCount and lineNumber only steer the sound. The scale effect and the
    /// shine depend on the stored _type.
    /// </summary>
    public void Animate(int type, int itemOrder, int itemsCount, Color lineColor, int lineNumber) {

        _tweenSequence = DOTween.Sequence();
        // Setting Image as the target is what lets DOTween.Kill(Image) in StopAnimation find this
        // sequence.
        _tweenSequence.target = Image;
        _tweenSequence.SetAutoKill(false);
        float atSeconds = 0f;




        // All four callbacks sit at time zero, so they fire together as the sequence starts.
        _tweenSequence.InsertCallback(atSeconds, () => {
            SetIsDisabled(false);
        });

        _tweenSequence.InsertCallback(atSeconds, () => {
            ShowRamcek(true, lineColor);
        });

        _tweenSequence.InsertCallback(atSeconds, () => { //play sound
            PrehrajZvuk(type, itemOrder, itemsCount, lineNumber);
        });

        _tweenSequence.InsertCallback(atSeconds, () => {
            ShowSpecialEffect(type);
        });




        //first animation
        float animationDuration = 0.5f;

        Vector3 animatedScale;
        // Wild, Scatter and Symbol8 tween to scale one, which changes nothing when the image is
        // already at one; these rely on the shine instead. Every other symbol goes to (-1, 1.3,
        // 1), mirrored horizontally and 30% taller. Yoyo with 2 loops takes 0.25 s out and 0.25 s
        // back.
        if (this._type == LuckySymbols.Wild || this._type == LuckySymbols.Scatter ||  this._type == LuckySymbols.Symbol8) {
            animatedScale = Vector3.one;
        } else {
            animatedScale = new Vector3(-1, 1.3f, 1f);
        }

        _tweenSequence.Insert(atSeconds, Image.transform.DOScale(animatedScale, animationDuration / 2f).SetLoops(2, LoopType.Yoyo));
        atSeconds += animationDuration;



        // After the 0.5 s scale effect, completion hides the shine again.
        _tweenSequence.OnComplete(SequenceComplete);

    }

    private void SequenceComplete() {
        ShineAnimation.SetActive(false);
    }

    /// <summary>
    /// A sound plays only for the last item of a line (itemOrder equal to itemsCount - 1), giving
    /// one sound per line. Scatter has its own sound. Otherwise lineNumber 0 to 19 selects WinCink1
    /// to WinCink20, so 4 plays WinCink5, and any other number falls back to WinCink1.
    /// </summary>
    private void PrehrajZvuk(int type, int itemOrder, int itemsCount, int lineNumber) {
        if (itemOrder == itemsCount - 1) {
            if (type == LuckySymbols.Scatter) {
                SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckScattre);
            } else  {

                switch (lineNumber) {

                    case 0: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink1); break;
                    case 1: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink2); break;
                    case 2: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink3); break;
                    case 3: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink4); break;
                    case 4: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink5); break;
                    case 5: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink6); break;
                    case 6: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink7); break;
                    case 7: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink8); break;
                    case 8: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink9); break;
                    case 9: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink10); break;
                    case 10: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink11); break;
                    case 11: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink12); break;
                    case 12: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink13); break;
                    case 13: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink14); break;
                    case 14: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink15); break;
                    case 15: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink16); break;
                    case 16: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink17); break;
                    case 17: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink18); break;
                    case 18: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink19); break;
                    case 19: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink20); break;
                    default: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink1); break;

                }
            }
        }
    }

    /// <summary>
    /// Decides by the stored _type, not by the type argument.
    /// </summary>
    private void ShowSpecialEffect(int type) {
        if (this._type == LuckySymbols.Wild || this._type == LuckySymbols.Scatter ||  this._type == LuckySymbols.Symbol8) {
            ShineAnimation.SetActive(true);
        } else {
        }
    }

    /// <summary>
    /// Fades the sprite tint over 0.1 s, to ColorDef's disabled color or to white.
    /// </summary>
    public void SetIsDisabled(bool isDisabled) {
        if (isDisabled) {
            ImageRenderer.DOColor(ColorDef.COLOR_DISABLED, 0.1f);
        } else {
            ImageRenderer.DOColor(ColorDef.COLOR_WHITE, 0.1f);
        }
    }

    public void StopAnimation() {

        ShineAnimation.SetActive(false);
        // Passing false kills the sequence without completing it, so OnComplete does not run; the
        // shine was already hidden on the line above.
        DOTween.Kill(Image, false);
        Image.transform.localScale = Vector3.one;
        ShowRamcek(false, Color.white);
        // Reapplying the current code restores the sprite and lets a Scatter pick up any change to
        // _isStatic.
        SetType(_type);
    }

    private void OnDisable() {
    }

    private void OnEnable() {
    }

    #endregion
}
/// <summary>
/// Serializable holder of a win line's number, symbol code, bet multiplier, _wildCountFromStart and
/// the cells on it; the list is created empty, so it is not null after construction.
/// </summary>
[System.Serializable]
public class LuckyWinLineVo {
    public int _lineNumber;
    public int _symbolType;
    public float _betWinMultiplier;
    public int _wildCountFromStart;
    public List<LuckyValecItemScript> _items = new List<LuckyValecItemScript>();
}
}
