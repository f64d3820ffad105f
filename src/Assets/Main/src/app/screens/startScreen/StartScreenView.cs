/*
 * Runs the start menu screen. Awake connects each level tile's SaveMouseDown CLICK event and the
 * menu, credits, free-credits and coming-soon controls to their handlers. Init sets the scroller
 * to the player's current level, loops the soundtrack at full volume and asks AdsHelper for an
 * interstitial, and Start then selects that level in the scroller. Each play handler plays a click
 * sound and compares GameState's current LevelID with the tile's unlock threshold. Below the
 * threshold it shows NeedLevelPopup; otherwise it writes a level resource path into
 * LevelScreenView.Instance and shows LevelScreen.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.app.utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.startScreen
{
    public class StartScreenView : ScreenView
    {
        /// <summary>
        /// Seven level tiles, unlocked at level 1, 10, 20, 30, 40, 50 and 60 in that order; each
        /// one's GameObject must carry a SaveMouseDown component.
        /// </summary>
        public MainMenuItem PlayButton;
        public MainMenuItem PlayButton2;
        public MainMenuItem PlayButton3;
        public MainMenuItem PlayButton4;
        public MainMenuItem PlayButton5;
        public MainMenuItem PlayButton6;
        public MainMenuItem PlayButton7;
        public SaveMouseDown ComingSoon;
        public Button BonusButton;
        public Button MenuButton;
        public Button FreeCreditsButton;
        public Button CreditsButton;

        /// <summary>
        /// Receives the current level twice: SetLevel in Init and SelectLevel in Start.
        /// </summary>
        public MainMenuScroller mainMenuScrollerScript;



        /// <summary>
        /// base.Awake runs first. If any tile lacks a SaveMouseDown, GetComponent returns null and
        /// AddListener throws, so the handlers after it in this method are not attached.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            PlayButton.GetComponent<SaveMouseDown>().CLICK.AddListener(PlayButton1Click);
            PlayButton2.GetComponent<SaveMouseDown>().CLICK.AddListener(PlayButton2Click);
            PlayButton3.GetComponent<SaveMouseDown>().CLICK.AddListener(PlayButton3Click);
            PlayButton4.GetComponent<SaveMouseDown>().CLICK.AddListener(PlayButton4Click);
            PlayButton5.GetComponent<SaveMouseDown>().CLICK.AddListener(PlayButton5Click);
            PlayButton6.GetComponent<SaveMouseDown>().CLICK.AddListener(PlayButton6Click);
            PlayButton7.GetComponent<SaveMouseDown>().CLICK.AddListener(PlayButton7Click);

            ComingSoon.CLICK.AddListener(ComingSoonClick);
            MenuButton.onClick.AddListener(MenuButtonClick);
            CreditsButton.onClick.AddListener(CreditsButtonClick);
            FreeCreditsButton.onClick.AddListener(FreeCreditsButtonButtonClick);
         

        }

 

        /// <summary>
        /// Unlike the other handlers, this one plays no click sound before opening its popup.
        /// </summary>
        private void FreeCreditsButtonButtonClick()
        {
            ScreenHolder.Instance.ShowScreen("AdsMetaGamePopup");
            MainContext.Instance.LogEvent("Button - Click", "StartScreen - FreeCredits", "", 0);
        }

        private void MenuButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.ShowScreen("OptionsPopup");
            MainContext.Instance.LogEvent("Button - Click", "StartScreen - Menu", "", 0);
        }

        private void CreditsButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.ShowScreen("CreditsPopup");
            MainContext.Instance.LogEvent("Button - Click", "Credits - Menu", "", 0);
        }
        /// <summary>
        /// The (uint) cast matches SelectLevel's unsigned parameter. A negative LevelID would wrap
        /// to a very large value. This override does not call base.Start.
        /// </summary>
        protected override void Start()
        {
            mainMenuScrollerScript.SelectLevel((uint)GameModel.Instance._GameState.CurrentLevel.LevelID);
        }

        /// <summary>
        /// The seven play handlers differ only in threshold, level path and log label. For example,
        /// with LevelID 15, PlayButton2Click (threshold 10) opens Books, while PlayButton3Click
        /// (threshold 20) shows NeedLevelPopup with "20".
        /// </summary>
        private void PlayButton1Click()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            // The check is strict, so a LevelID equal to the threshold unlocks the tile. A LevelID
            // of 0 blocks even the first tile.
            if (GameModel.Instance._GameState.CurrentLevel.LevelID < 1)
            {
                // The threshold is passed as a string argument to the popup, and the early return
                // leaves _currentLevelID unchanged.
                ScreenHolder.Instance.ShowScreen("NeedLevelPopup", "1");
                return;
            }
            
            // The path is set before ShowScreen, so it is already in place when LevelScreen is
            // shown.
            LevelScreenView.Instance._currentLevelID = "Levels/Multiplay81";
            ScreenHolder.Instance.ShowScreen("LevelScreen");
            MainContext.Instance.LogEvent("Button - Click", "StartScreen - Play", "", 0);
        }

        private void PlayButton2Click()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            if (GameModel.Instance._GameState.CurrentLevel.LevelID < 10)
            {
                ScreenHolder.Instance.ShowScreen("NeedLevelPopup", "10");
                return;
            }
                

            LevelScreenView.Instance._currentLevelID = "Levels/Books";
            ScreenHolder.Instance.ShowScreen("LevelScreen");
            MainContext.Instance.LogEvent("Button - Click", "StartScreen - Play2", "", 0);
        }

        private void PlayButton3Click()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            if (GameModel.Instance._GameState.CurrentLevel.LevelID < 20)
            {
                ScreenHolder.Instance.ShowScreen("NeedLevelPopup", "20");
                return;
            }
            
            LevelScreenView.Instance._currentLevelID = "Levels/Sizzling";
            ScreenHolder.Instance.ShowScreen("LevelScreen");
            MainContext.Instance.LogEvent("Button - Click", "StartScreen - Play3", "", 0);
        }
        private void PlayButton4Click()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            if (GameModel.Instance._GameState.CurrentLevel.LevelID < 30)
            {
                ScreenHolder.Instance.ShowScreen("NeedLevelPopup", "30");
                return;
            }
            
            LevelScreenView.Instance._currentLevelID = "Levels/ChipRunner";
            ScreenHolder.Instance.ShowScreen("LevelScreen");
            MainContext.Instance.LogEvent("Button - Click", "StartScreen - Play4", "", 0);
        }

        private void PlayButton5Click()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            if (GameModel.Instance._GameState.CurrentLevel.LevelID < 40)
            {
                ScreenHolder.Instance.ShowScreen("NeedLevelPopup", "40");
                return;
            }
            
            LevelScreenView.Instance._currentLevelID = "Levels/Lucky";
            ScreenHolder.Instance.ShowScreen("LevelScreen");
            MainContext.Instance.LogEvent("Button - Click", "StartScreen - Play5", "", 0);
        }

        private void PlayButton6Click()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            if (GameModel.Instance._GameState.CurrentLevel.LevelID < 50)
            {
                ScreenHolder.Instance.ShowScreen("NeedLevelPopup", "50");
                return;
            }
            
            LevelScreenView.Instance._currentLevelID = "Levels/JokerPlus2";
            ScreenHolder.Instance.ShowScreen("LevelScreen");
            MainContext.Instance.LogEvent("Button - Click", "StartScreen - Play6", "", 0);
        }

        /// <summary>
        /// The last and highest tile requires LevelID 60 or above.
        /// </summary>
        private void PlayButton7Click()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            if (GameModel.Instance._GameState.CurrentLevel.LevelID < 60)
            {
                ScreenHolder.Instance.ShowScreen("NeedLevelPopup", "60");
                return;
            }

            LevelScreenView.Instance._currentLevelID = "Levels/JokerStrong";
            ScreenHolder.Instance.ShowScreen("LevelScreen");
            MainContext.Instance.LogEvent("Button - Click", "StartScreen - Play7", "", 0);
        }

        /// <summary>
        /// Opens its popup without any level check.
        /// </summary>
        private void ComingSoonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.ShowScreen("ComingSoonPopup");
            MainContext.Instance.LogEvent("Button - Click", "StartScreen - Coming soon", "", 0);
        }

        /// <summary>
        /// The empty body replaces the base Update without calling it, so this view does no
        /// per-frame work.
        /// </summary>
        protected override void Update()
        {

        }

        /// <summary>
        /// initParams are ignored, and base.Init is called with no arguments. The scroller is set
        /// from the raw signed LevelID.
        /// </summary>
        public override void Init(params object[] initParams)
        {
            base.Init();
            mainMenuScrollerScript.SetLevel(GameModel.Instance._GameState.CurrentLevel.LevelID);

            // The second argument true requests looping, and the music volume is then set to its
            // full value of 1.
            SoundManager.Play(SoundModel.Instance.Soundtrack1, true);
            SoundManager.SetVolumeMusic(1f);
            
            AdsHelper.Instance.ShowInterestialOnPosition("POSITION_INTERESTIAL_BACKBUTTON");
        }
    }
}
