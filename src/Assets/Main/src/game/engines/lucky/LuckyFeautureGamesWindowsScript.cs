/*
 * Shows a modal overlay with two panels: one announcing the number of feature spins, and one
 * showing the final win credit with a continue button. Each Show method puts a screenshot into
 * BgImage as the backdrop, hides the engine's ListaBot, activates one panel and pops it in from
 * zero scale with a DOTween sequence tagged "LuckyTweensId". The feature-spins panel reports back
 * to LevelEngine after 2 seconds. The final-win panel only enables its button after 1 second, and
 * a click then reports back. HideAll turns everything off, shows ListaBot again and destroys the
 * backdrop sprite and its texture.
 */
using UnityEngine;
using System.Linq;
using System;
using Assets.External_Assets.Utils.screenshot;
using Assets.Main.src.app.model;
using UnityEngine.UI;
using DG.Tweening;
using Assets.External_Assets.Utils;
using Assets.External_Assets.DORDELIX.core;

namespace Assets.Main.src.game.engines.lucky {
public class LuckyFeautureGamesWindowsScript : UnityEngine.MonoBehaviour {
    
    public UnityEngine.UI.Image BgImage;
    private Material m_ShaderedMaterial;
    public LuckyEngine LevelEngine;
    public UnityEngine.GameObject FeatureSpinsWindow;
	public UnityEngine.UI.Text FeatureSpinsWindowText;
    public UnityEngine.GameObject FinalWinWindow;
    public UnityEngine.UI.Text WinCreditText;
    public UnityEngine.UI.Button ButtonFinalWinContinue;

    void Start()
    {
        ButtonFinalWinContinue.onClick.AddListener(ButtonFinalWinContinueClick);
    }

    /// <summary>
    /// Checking interactable and then clearing it means a click reports completion once per
    /// ShowFinalWinWindow; further clicks do nothing until the next show re-enables the button.
    /// </summary>
    private void ButtonFinalWinContinueClick()
		{		

			if(ButtonFinalWinContinue.interactable)
			{
                LevelEngine.ShowFinalWinWindowComplete();
                ButtonFinalWinContinue.interactable=false;                
			}
		}

void Update()
    {
    }

    public virtual void RenderBackground() {
        if (BgImage != null) 
        {
            BgImage.sprite = ScreenshotHelper.TakeScreenshot(200, 2, 2);
            
            // The material is taken from SharedMST on first use and reused by every later call.
            if (m_ShaderedMaterial == null)
            {
                m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
            }
            

            BgImage.material = m_ShaderedMaterial;

            // With scroll items present, the backdrop gets the inverse of the first item's x scale
            // (2 gives 0.5) and its negated local position.
            if (MainContext.Instance.CanvasScalerAdvanced._ScrollItems.Any())
    {
                     BgImage.transform.localScale = Vector3.one / MainContext.Instance.CanvasScalerAdvanced._ScrollItems[0].transform.localScale.x;
                BgImage.transform.localPosition = MainContext.Instance.CanvasScalerAdvanced._ScrollItems[0].transform.localPosition * -1; 
            }
            // ListaBot stays hidden while the overlay is up; HideAll reactivates it.
            LevelEngine.ListaBot.gameObject.SetActive(false);
        }
    }

    public void ShowFeatureSpinsWindow() {
		
        FeatureSpinsWindowText.text = LevelEngine._featureSpins.ToString();

        RenderBackground();

        this.gameObject.SetActive(true);
        FeatureSpinsWindow.SetActive(true);
        FinalWinWindow.SetActive(false);
        SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

        // The panel starts at the origin with zero scale, so the 0.5 s OutBack tween grows it to
        // full size with a slight overshoot.
        FeatureSpinsWindow.transform.position = new Vector3(0, 0, 0);
        FeatureSpinsWindow.transform.localScale = new Vector3(0, 0, 0);

        Sequence mySequence = DOTween.Sequence();
		// The id lets these tweens be found and controlled as a group through DOTween.
		mySequence.SetId("LuckyTweensId");
        mySequence.Insert(0, FeatureSpinsWindow.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack));
        // The callback fires at 2 s, 1.5 s after the pop-in ends.
        mySequence.InsertCallback(2f, ShowFeatureSpinsWindowComplete);
    }


    private void ShowFeatureSpinsWindowComplete() {
        LevelEngine.ShowFeatureSpinsWindowComplete();
    }

    public void ShowFinalWinWindow() {

        RenderBackground();

        this.gameObject.SetActive(true);
        FeatureSpinsWindow.SetActive(false);
        FinalWinWindow.SetActive(true);
        // The button stays disabled until ShowFinalWinWindowComplete runs at 1 s, so clicks during
        // the pop-in are ignored.
        ButtonFinalWinContinue.interactable = false;
        SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

        FinalWinWindow.transform.position = new Vector3(0, 0, 0);
        FinalWinWindow.transform.localScale = new Vector3(0, 0, 0);

        Sequence mySequence = DOTween.Sequence();
		mySequence.SetId("LuckyTweensId");
        mySequence.Insert(0, FinalWinWindow.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack));

        mySequence.InsertCallback(1f, ShowFinalWinWindowComplete);
    }

    private void ShowFinalWinWindowComplete() {
        ButtonFinalWinContinue.interactable = true;
    }

    public void SetFinalWinCredit(int winCredit) {
        // The custom format adds group separators with no decimals, so 1234567 becomes
        // "$1,234,567".
        WinCreditText.text = String.Format("${0:#,##0}", winCredit);
    }


    public void HideAll() {
        this.gameObject.SetActive(false);
        FeatureSpinsWindow.SetActive(false);
        FinalWinWindow.SetActive(false);
        LevelEngine.ListaBot.gameObject.SetActive(true);
        // The texture is destroyed as well as the sprite, because destroying only the sprite would
        // leave its texture in memory.
        if(BgImage != null &&  BgImage.sprite != null){
            UnityEngine.Object.Destroy(BgImage.sprite.texture);
            UnityEngine.Object.Destroy(BgImage.sprite);
        }

    }
}
}
