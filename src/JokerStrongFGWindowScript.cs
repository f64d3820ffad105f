/*
 * Shows the bonus round's start and final-win panels over a screenshot of the current screen.
 * ShowPanelStart and ShowFinalWinWindow reset the time scale, capture the background, hide the
 * engine's ListaBot and pop the panel in with a bounce. Three seconds later a callback hides the
 * window, destroys the screenshot sprite and texture, shows ListaBot again and hands control back
 * to LevelEngine. The final-win path also counts the credit text up from zero after the pop-in.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils.screenshot;
using DG.Tweening;
using Assets.Main.src.app.model;

public class JokerStrongFGWindowScript : MonoBehaviour {

    public Image BgImage;
    /// <summary>
    /// Fetched from SharedMST on the first RenderBackground call and reused afterwards.
    /// </summary>
    Material m_ShaderedMaterial;
    public Assets.Main.src.game.engines.jokerStrong.JokerStrongEngine LevelEngine;
    public GameObject PanelStart;
    public GameObject PanelEnd;
    public Text WinCreditText;

    // Use this for initialization
    void Start () {
        WinCreditText.gameObject.GetComponent<Assets.External_Assets.Utils.TextHelper>().SetPrefix("$");
    }

    /// <summary>
    /// Does nothing, and leaves ListaBot visible, when BgImage is unset. When the canvas has scroll
    /// items, dividing by the first item's scale and negating its position offsets that item's
    /// transform. For example, an item at scale 2 gives the background a scale of 0.5.
    /// </summary>
    public virtual void RenderBackground()
    {
        if (BgImage != null)
        {
            BgImage.sprite = ScreenshotHelper.TakeScreenshot(200, 2, 2);
            if (m_ShaderedMaterial == null)
            {
                m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
            }
            BgImage.material = m_ShaderedMaterial;
            if (MainContext.Instance.CanvasScalerAdvanced._ScrollItems.Any()) {
                BgImage.transform.localScale = Vector3.one / MainContext.Instance.CanvasScalerAdvanced._ScrollItems[0].transform.localScale.x;
                BgImage.transform.localPosition = MainContext.Instance.CanvasScalerAdvanced._ScrollItems[0].transform.localPosition * -1.00f;
            }
            LevelEngine.ListaBot.gameObject.SetActive(false);
        }
    }

    public void ShowFinalWinWindow(int winCredit)
    {
        // Sets normal speed so the 3 s panel timeline takes its intended length.
        Time.timeScale = 1.0f;
        // Cleared so the old amount does not show during the pop-in.
        WinCreditText.text = string.Empty;

        RenderBackground();
        gameObject.SetActive(true);
        PanelEnd.SetActive(true);
        SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare, false);
        // Starts at the origin with zero size. DOScale with OutBounce grows the panel to full size
        // in 0.5 s.
        PanelEnd.transform.position = new Vector3(0,0, 0);
        PanelEnd.transform.localScale = new Vector3(0, 0, 0);
        Sequence tweenSequence = DOTween.Sequence();
        // Both panels share this id, so killing tweens by that id stops either sequence.
        tweenSequence.SetId("LuckyTweensId");
        tweenSequence.Insert(0, PanelEnd.transform.DOScale(new Vector3(1,1,1), 0.5f).SetEase(Ease.OutBounce));
        // The count-up begins only after the 0.5 s pop-in, and the window closes at 3.0 s.
        tweenSequence.InsertCallback(0.5f, ()=> { SetFinalWinCredit(winCredit); });
        tweenSequence.InsertCallback(3.0f, ()=>ShowFinalWinWindowComplete());
    }

    void SetFinalWinCredit(int winCredit)
    {
        // Resets to zero first so every count-up starts from 0 and not from the last amount shown.
        WinCreditText.gameObject.GetComponent<Assets.External_Assets.Utils.TextHelper>().SetNumber(0);
        WinCreditText.gameObject.GetComponent<Assets.External_Assets.Utils.TextHelper>().SetNumberWithAnimation(winCredit, 1, 0);
    }

    void ShowFinalWinWindowComplete()
    {
        gameObject.SetActive(false);
        PanelEnd.SetActive(false);
        LevelEngine.ListaBot.gameObject.SetActive(true);
        if (BgImage != null && BgImage.sprite != null)
        {
            // The texture is destroyed through the sprite while the sprite still refers to it.
            // Each showing takes a new screenshot, so this releases the previous one.
            Destroy(BgImage.sprite.texture);
            Destroy(BgImage.sprite);
        }
        // Hands control back to the engine only after the window is hidden.
        LevelEngine.ShowPanelEndBonusGameComplete();
    }


    public void ShowPanelStart()
    {
        Time.timeScale = 1.0f;
        RenderBackground();
        gameObject.SetActive(true);
        PanelStart.SetActive(true);
        PanelEnd.SetActive(false);
        SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare, false);
        PanelStart.transform.position = new Vector3(0, 0, 0);
        PanelStart.transform.localScale = new Vector3(0, 0, 0);
        Sequence tweenSequence = DOTween.Sequence();
        tweenSequence.SetId("LuckyTweensId");
        tweenSequence.Insert(0, PanelStart.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBounce));
        tweenSequence.InsertCallback(3.0f, () => ShowPanelStartComplete());
    }

    void ShowPanelStartComplete()
    {
        gameObject.SetActive(false);
        PanelStart.SetActive(false);
        PanelEnd.SetActive(false);
        LevelEngine.ListaBot.gameObject.SetActive(true);
        if (BgImage != null && BgImage.sprite != null)
        {
            Destroy(BgImage.sprite.texture);
            Destroy(BgImage.sprite);
        }
        // Hands control back to the engine after the start panel and window are hidden.
        LevelEngine.ShowPanelStartBonusGameComplete();
    }



    // Update is called once per frame
    void Update () {
		
	}
}
