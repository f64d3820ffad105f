/*
 * Singleton that owns the screen and popup objects under its transform and switches between them.
 * ShowScreen looks up or registers an item by id, pushes popups on a stack, creates the prefab
 * from Resources on first use, and may show a screenshot loading overlay and delay the rest by 0.1
 * s. It then opens the item either as the single current screen or as a popup on top. Closing
 * popups pops the stack and shows again whatever the remaining popups no longer hide. Escape goes
 * to the top popup or, if no popup is open, to the current screen.
 */
using UnityEngine;
using Assets.Main.src.app.screens;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.app.model;
using UnityEngine.UI;
using Assets.External_Assets.DORDELIX.core;
using strange.extensions.signal.impl;
using Assets.External_Assets.Utils.time.timeoutManager;
using Assets.External_Assets.Utils.screenshot;

public class ScreenHolder : MonoBehaviour {

    /// <summary>
    /// Image that holds a screenshot of the scene while the screens are deactivated during a
    /// delayed open.
    /// </summary>
    public GameObject PreloaderContailer;

    //==============================================================
    private readonly List<ScreenItem> _screens = new List<ScreenItem>();
    /// <summary>
    /// Stack of open popups; the last element is the topmost one and the one that closing and
    /// Escape act on.
    /// </summary>
    public List<ScreenItem> _openedPopups = new List<ScreenItem>();

    /// <summary>
    /// Set in Awake, so another ScreenHolder that wakes later takes over the reference.
    /// </summary>
    public static ScreenHolder Instance;
    /// <summary>
    /// The current full screen; opening a popup never replaces it, only OpenScreen does.
    /// </summary>
    public ScreenItem _currentScreenItem;
    /// <summary>
    /// Dispatched whenever the popup stack changes, including when a popup is pushed before its
    /// delayed open has run.
    /// </summary>
    public Signal SIGNAL_CHANGE_POPUP = new Signal();
    /// <summary>
    /// Dispatched in AlocateScreen, before the new screen has been created or shown.
    /// </summary>
    public Signal SIGNAL_CHANGE_SCREEN = new Signal();
    //==============================================================
    private void Awake()
    {
        Instance = this;

        // StartScreen, LevelScreen and BigWinPopup are created now; DailyBonusEndlesPopup is
        // registered without an instance and created on its first ShowScreen, behind the loading
        // overlay because firstTimePreloader is true.
        _screens.Add(new ScreenItem("StartScreen",
                Instantiate(Resources.Load<GameObject>("StartScreen")),
                false,  // is Popup
                false,  // hide screen under
                false,  // initPreloader
                false   // firstTimePreloader
             ));
        _screens.Add(new ScreenItem("LevelScreen",
                Instantiate(Resources.Load<GameObject>("LevelScreen")),
                false,  // is Popup
                false,  // hide screen under
                true,   // initPreloader
                false   // firstTimePreloader
             ));

        _screens.Add(new ScreenItem("DailyBonusEndlesPopup",
                null,
                true,  // is Popup
                true,  // hide screen under
                false,  // initPreloader
                true   // firstTimePreloader
            ));
        _screens.Add(new ScreenItem("BigWinPopup",
                Instantiate(Resources.Load<GameObject>("BigWinPopup")),
                true,  // is Popup
                false,  // hide screen under
                false,  // initPreloader
                true   // firstTimePreloader
             ));
        

        // worldPositionStays false keeps each prefab's local layout under this transform, and
        // deactivation keeps all screens hidden until opened.
        for (int i = 0; i < _screens.Count; i++)
        {
            if (_screens[i].Screen != null)
            {
                _screens[i].Screen.transform.SetParent(transform, false);
                _screens[i].Screen.SetActive(false);
            }
        }
    }

    public void ShowScreen(string screenId, params object[] initParams)
    {
        // An id that was never registered is added as a popup that hides what lies under it and
        // has no preloader. For example, the first ShowScreen("ShopPopup") registers it, loads the
        // "ShopPopup" prefab, pushes it and hides the current screen.
        var screenItem = _screens.Find(x => x.ScreenId == screenId);
        if (screenItem == null)
        {
            screenItem = new ScreenItem(screenId,
                null,
               true,  // is Popup
               true,  // hide screen under
               false, // initPreloader
               false  // firstTimePreloader
            );
            _screens.Add(screenItem);
        }

        // Runs before the object exists or is shown, so the popup is already on the stack and the
        // signals have fired even when the open is delayed.
        AlocateScreen(screenItem);

        if (screenItem.Screen == null)
        {
            // Matters only on first creation, because Screen is non-null from then on.
            if (screenItem.FirstTimePreloader)
            {
                ShowLoading();

                // Creation and opening wait 0.1 s while the screenshot overlay is up; an item that
                // also has InitPreloader shows the overlay a second time inside ShowScreenItem.
                TimeoutSingleton.Add(0.1f, () =>
                {
                    InitScreenItemGameObject(screenItem);
                    ShowScreenItem(screenItem, initParams);
                }, 0);
            } else
            {
                InitScreenItemGameObject(screenItem);
                ShowScreenItem(screenItem, initParams);
            }
        }
        else
        {
            ShowScreenItem(screenItem, initParams);
        }
    }

    private void AlocateScreen(ScreenItem screenItem)
    {
        if (screenItem.IsPopup)
        {
            _openedPopups.Add(screenItem);
            SIGNAL_CHANGE_POPUP.Dispatch();
        }
        else
        {
            SIGNAL_CHANGE_SCREEN.Dispatch();
        }
    }

    private void InitScreenItemGameObject(ScreenItem screenItem)
    {
        if (screenItem.Screen == null)
        {
            // Instantiate is called once per item, and only while Screen is null; the prefab path
            // is the ScreenId itself.
            screenItem.Screen = Instantiate(Resources.Load<GameObject>(screenItem.ScreenId));
            screenItem.Screen.transform.SetParent(transform, false);
            screenItem.Screen.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces the live screens with a still image of them: the old overlay is hidden before the
    /// capture so it is not in the shot, then the overlay is shown and this holder's screens are
    /// deactivated. OpenScreen and OpenPopup undo both steps.
    /// </summary>
    private void ShowLoading()
    {
        PreloaderContailer.SetActive(false);
        gameObject.SetActive(true);

        var image = PreloaderContailer.GetComponent<Image>();

        // The previous overlay's screenshot is destroyed before a new one is taken, so repeated
        // loads do not keep old textures alive.
        if (image.sprite != null)
        {
            Destroy(image.sprite.texture);
            Destroy(image.sprite);
        }

        image.sprite = ScreenshotHelper.TakeScreenshot();

        image.material = SharedMST.Instance.MATERIAL_BASIC_TINT;

        // Cancels the scale and offset of the first scroll item: with scale 2 and position (100,
        // 0), the overlay gets scale 0.5 and position (-100, 0). With no scroll items its
        // transform stays as it was.
        if (MainContext.Instance.CanvasScalerAdvanced._ScrollItems.Any())
        {
            image.transform.localScale = Vector3.one / MainContext.Instance.CanvasScalerAdvanced._ScrollItems[0].transform.localScale.x;
            image.transform.localPosition = MainContext.Instance.CanvasScalerAdvanced._ScrollItems[0].transform.localPosition * -1;
        }
        
        PreloaderContailer.SetActive(true);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike FirstTimePreloader, InitPreloader applies on every open, so LevelScreen shows the
    /// overlay and waits 0.1 s each time.
    /// </summary>
    private void ShowScreenItem(ScreenItem screenItem, params object[] initParams)
    {
        if (screenItem.IsPopup)
        {
            if (screenItem.InitPreloader)
            {
                ShowLoading();
                TimeoutSingleton.Add(0.1f, () =>
                {
                    OpenPopup(screenItem, initParams);
                } , 0);
            }
            else
            {                
                OpenPopup(screenItem, initParams);
            }
        }
        else
        {
            if (screenItem.InitPreloader)
            {
                ShowLoading();
                TimeoutSingleton.Add(0.1f, () =>
                {
                    OpenScreen(screenItem, initParams);
                }, 0);
            }
            else
            {
                OpenScreen(screenItem, initParams);
            }
        }
    }

    private void OpenScreen(ScreenItem screenItem, params object[] initParams)
    {
        // Hides the overlay and reactivates the holder that ShowLoading may have deactivated.
        PreloaderContailer.SetActive(false);
            gameObject.SetActive(true);

        // The old screen fades out first, which also destroys its screenshot background; if the
        // same screen is reopened, it fades out and is then initialised again. Open popups are not
        // closed here.
        if (_currentScreenItem.Screen != null)
        {  
            _currentScreenItem.Screen.GetComponent<IScreenView>().FadeOut();
            _currentScreenItem.Screen.SetActive(false);
        }
        
        
        // Init runs while the object is still inactive, and FadeIn runs after it is activated.
        screenItem.Screen.GetComponent<IScreenView>().Init(initParams);

        _currentScreenItem = screenItem;

        screenItem.Screen.SetActive(true);
        screenItem.Screen.GetComponent<IScreenView>().FadeIn();

        var aditionalParam = GetAdditionalScreenParam(screenItem);
        MainContext.Instance.LogEvent("ScreenHolder", "OpenScreen", screenItem.ScreenId, 0);
    }

    private void OpenPopup(ScreenItem screenItem, params object[] initParams)
    {
        PreloaderContailer.SetActive(false);
        gameObject.SetActive(true);

        // Called while the popup is still inactive, so the screenshot shows what lies under it
        // rather than the popup itself.
        screenItem.Screen.GetComponent<IScreenView>().RenderBackground();

        screenItem.Screen.GetComponent<IScreenView>().Init(initParams);
        
        screenItem.Screen.SetActive(true);
        // Moves it to the last sibling so it draws over the current screen and the other popups.
        screenItem.Screen.transform.SetAsLastSibling();
        screenItem.Screen.GetComponent<IScreenView>().FadeIn();
        
        if (screenItem.HideScreensUnder)
        {
            _currentScreenItem.Screen.SetActive(false);
            // Count - 1 leaves out the top entry, which is this popup because AlocateScreen pushed
            // it; with stack [A, B, C] and C opening, A and B are deactivated.
            for (var i = 0; i < _openedPopups.Count - 1; i++) {
                _openedPopups[i].Screen.SetActive(false);
            }
        }

        MainContext.Instance.LogEvent("ScreenHolder", "OpenPopup", screenItem.ScreenId, 0);

    }
    
    /// <summary>
    /// Returns "/" alone for every screen but LevelScreen, which appends the name of the current
    /// level when one is loaded.
    /// </summary>
    private string GetAdditionalScreenParam(ScreenItem screenItem) {
        var param = "/";
        if (screenItem.ScreenId == "LevelScreen" && Assets.Main.src.app.screen.levelScreen.LevelScreenView.Instance._currentLevel != null) {
            param += Assets.Main.src.app.screen.levelScreen.LevelScreenView.Instance._currentLevel.name;
        }

        return param;
    }

    public void CloseAllPopups() {
        // Goes from the top down; Remove deletes the first equal entry, so if one item was pushed
        // twice the earlier slot goes first, but the loop still empties the list.
        for (var i = _openedPopups.Count - 1; i >= 0; i--) {
            _openedPopups[i].Screen.GetComponent<IScreenView>().FadeOut();
            _openedPopups[i].Screen.SetActive(false);
            _openedPopups.Remove(_openedPopups[i]);
        }

        // One signal for the whole batch rather than one per popup.
        SIGNAL_CHANGE_POPUP.Dispatch();

        
        // All popups are gone, so the current screen is shown regardless of what had hidden it.
        _currentScreenItem.Screen.SetActive(true);
       
        var aditionalParam = GetAdditionalScreenParam(_currentScreenItem);
    }

    public void CloseLastPopup() {
        // With an empty stack nothing is popped and no signal fires, but the current screen is
        // still reactivated below.
        if (_openedPopups.Count > 0) {
            _openedPopups[_openedPopups.Count-1].Screen.GetComponent<IScreenView>().FadeOut();
            _openedPopups[_openedPopups.Count-1].Screen.SetActive(false);
            _openedPopups.RemoveAt(_openedPopups.Count-1);
            SIGNAL_CHANGE_POPUP.Dispatch();
        }

        // The new top popup is shown again because opening a later popup with HideScreensUnder may
        // have deactivated it; so is the current screen unless a remaining popup hides it.
        if (_openedPopups.Count > 0) {
            
            // Only the new top is reactivated; popups further down keep whatever active state they
            // had.
            _openedPopups[_openedPopups.Count-1].Screen.SetActive(true);
            
        }
        // With stack [A hiding, B not hiding], closing B shows A again but leaves the current
        // screen hidden, because A still hides it.
        if (!_openedPopups.Any(x => x.HideScreensUnder)) {

            _currentScreenItem.Screen.SetActive(true);
           
        }
        var aditionalParam = GetAdditionalScreenParam(_currentScreenItem);
    }
    
    private void Update() {
        // Unity also reports the Android back button as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            NavigationBackClicked();
        }
    }

    /// <summary>
    /// With popups open it acts only on the top one: most ids are closed directly, some are passed
    /// to the popup's own handler so its own close or collect logic runs, BigWinPopup is ignored,
    /// and unlisted ids do nothing. With no popup open, StartScreen asks to exit and a loaded level
    /// gets the back press.
    /// </summary>
    private void NavigationBackClicked() {
        if (_openedPopups.Count > 0) {
            if (_openedPopups[_openedPopups.Count-1].ScreenId == "ShopPopup") {
                CloseLastPopup();
            } else if (_openedPopups[_openedPopups.Count-1].ScreenId == "ShopLuckySpinsPopup")
            {
                CloseLastPopup();
            } else if (_openedPopups[_openedPopups.Count - 1].ScreenId == "ShopPopupBestDeal") {
                CloseLastPopup();
            } else if (_openedPopups[_openedPopups.Count-1].ScreenId == "OfferFirstTimeDealPopUp")
            {              
                CloseLastPopup();            
            }
            else if (_openedPopups[_openedPopups.Count-1].ScreenId == "Offer1PopUp") {
                CloseLastPopup();
            } else if (_openedPopups[_openedPopups.Count-1].ScreenId == "Offer2PopUp") {
                CloseLastPopup();
            } else if (_openedPopups[_openedPopups.Count-1].ScreenId == "Offer3PopUp") {
                CloseLastPopup();
            }else if (_openedPopups[_openedPopups.Count-1].ScreenId == "Offer4PopUp") {
                CloseLastPopup();
            }else if (_openedPopups[_openedPopups.Count-1].ScreenId == "Offer5MegaSalePopUp") {
                CloseLastPopup();
            }else if (_openedPopups[_openedPopups.Count-1].ScreenId == "Offer6RemoveAdsPopUp") {
                CloseLastPopup();
            }else if (_openedPopups[_openedPopups.Count-1].ScreenId == "Offer1Free") {
                CloseLastPopup();
            } else if (_openedPopups[_openedPopups.Count-1].ScreenId == "Offer2Free") {
                CloseLastPopup();
            } else if (_openedPopups[_openedPopups.Count-1].ScreenId == "SignleProduct1PopUp") {
                CloseLastPopup();
            } else if (_openedPopups[_openedPopups.Count-1].ScreenId == "SignleProduct2PopUp") {
                CloseLastPopup();
            } else if (_openedPopups[_openedPopups.Count-1].ScreenId == "SignleProduct3PopUp") {
                CloseLastPopup();
            }  else if (_openedPopups[_openedPopups.Count-1].ScreenId == "OptionsPopup") {
                CloseLastPopup();
            } else if (_openedPopups[_openedPopups.Count-1].ScreenId == "CouponPopup") {
                CloseLastPopup();
            }else if (_openedPopups[_openedPopups.Count-1].ScreenId == "NoCashPopup") {
                CloseLastPopup();
            } else if (_openedPopups[_openedPopups.Count - 1].ScreenId == "DoubleWinCardsPopup")
            {
                // Back collects the winnings instead of closing the popup.
                _openedPopups[_openedPopups.Count - 1].Screen.GetComponent <Assets.Main.src.app.screens.doubleWinCardsPopup.DoubleWinCardsPopup>().CollectButtonClick();
             }
            else if (_openedPopups[_openedPopups.Count - 1].ScreenId == "KolesoStastiaPopup")
            {
                _openedPopups[_openedPopups.Count - 1].Screen.GetComponent<Assets.Main.src.app.screens.kolesoStastia.KolesoStastiaPopupView>().CloseButtonClick();                
            }
            else if (_openedPopups[_openedPopups.Count - 1].ScreenId == "DailyBonusEndlesPopup")
            {
                _openedPopups[_openedPopups.Count - 1].Screen.GetComponent<Assets.Main.src.app.screens.dailyBonus.DailyBonusEndlessPopupView>().NavigationBackClicked();
            } else if (_openedPopups[_openedPopups.Count - 1].ScreenId == "ActionGamesPopup")
            {
                _openedPopups[_openedPopups.Count - 1].Screen.GetComponent<Assets.Main.src.app.screens.actionGames.ActionGamesPopupView>().NavigationBackClicked();
            }
            else if (_openedPopups[_openedPopups.Count - 1].ScreenId == "LevelUpPopup")
            {
                _openedPopups[_openedPopups.Count - 1].Screen.GetComponent<Assets.Main.src.app.screens.levleUpPopup.LevelUpPopupView>().NavigationBackClicked();
            }else if (_openedPopups[_openedPopups.Count - 1].ScreenId == "PayTablePopup") {
                _openedPopups[_openedPopups.Count - 1].Screen.GetComponent<Assets.Main.src.app.screens.paytablePopup.PayTablePopupView>().NavigationBackClicked();
            } else if (_openedPopups[_openedPopups.Count - 1].ScreenId == "BigWinPopup")
            {
            }
            else if (_openedPopups[_openedPopups.Count - 1].ScreenId == "RateUsPopup") {
                _openedPopups[_openedPopups.Count - 1].Screen.GetComponent<Assets.Main.src.app.screens.rateUsPopup.RateUsPopupView>().CloseButtonClick();
            } else if (_openedPopups[_openedPopups.Count-1].ScreenId == "ExitGamePopup") {
                CloseLastPopup();
            } else if (_openedPopups[_openedPopups.Count-1].ScreenId == "NoInternetPopup") {
                CloseLastPopup();
            }
            else if (_openedPopups[_openedPopups.Count-1].ScreenId == "NoAdsPopup") {
                CloseLastPopup();
            }
            else if (_openedPopups[_openedPopups.Count - 1].ScreenId == "CrossPromoPopUp")
            {
                CloseLastPopup();
            }else if (_openedPopups[_openedPopups.Count - 1].ScreenId == "UpdateVersionPopup") {
                CloseLastPopup();
            }
            else if (_openedPopups[_openedPopups.Count - 1].ScreenId == "NeedLevelPopup") {
                CloseLastPopup();
            }  else if (_openedPopups[_openedPopups.Count - 1].ScreenId == "AdsMetaGamePopup") {
                _openedPopups[_openedPopups.Count - 1].Screen.GetComponent<Assets.Main.src.app.screens.advertisment.AdsMetagamePopupView>().CloseButtonClick();
            }
        } else {
         
            if (_currentScreenItem.ScreenId == "StartScreen") {
                // ExitGamePopup is not pre-registered, so the first back press registers it
                // through ShowScreen's default popup path.
                ShowScreen("ExitGamePopup");
            }
             else if (_currentScreenItem.ScreenId == "LevelScreen" && Assets.Main.src.app.screen.levelScreen.LevelScreenView.Instance._currentLevel != null) {
                // Only when a level is loaded; with LevelScreen and no level, or any other screen,
                // back does nothing.
                Assets.Main.src.app.screen.levelScreen.LevelScreenView.Instance._currentLevel.GetComponent<Assets.Main.src.game.ILevelEngine>().BackButtonClick();
            } 
        }
    }
}
