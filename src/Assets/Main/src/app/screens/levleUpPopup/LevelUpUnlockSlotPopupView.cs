/*
 * Popup announcing a newly unlocked slot level, opened after the level-up popup on milestone
 * levels. Init picks the slot image from the current level's UnlockTableId. OK and back navigation
 * just close the popup. Play Now closes the popup, destroys the running level, stores the unlocked
 * level's resource path in LevelScreenView and shows the level screen. That screen's Init then
 * loads the stored path, and the click is logged.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;

namespace Assets.Main.src.app.screens.levleUpPopup
{
    public class LevelUpUnlockSlotPopupView : ScreenView
    {
        public GameObject Panel;
        public Button OkButton;
        public Button PlayNowButton;
        public Image SlotImage;
        /// <summary>
        /// Sprite fields chosen by Init according to UnlockTableId.
        /// </summary>
        public Sprite Slots2Sprite, Slots3Sprite, Slots4Sprite, Slots5Sprite, Slots6Sprite, Slots7Sprite, Slots8Sprite;


        public LevelUpUnlockSlotPopupView()
            : base()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            OkButton.onClick.AddListener(OkButtonClick);
            PlayNowButton.onClick.AddListener(PlayNowButtonClick);
        }

        private void PlayNowButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.CloseLastPopup();
            // Destroying first matters, because DestroyLevel blanks _currentLevelID. The new id is
            // written only after that.
            LevelScreenView.Instance.DestroyLevel();

            // Each id from 1 to 7 maps to one level resource path and its own analytics label. Id
            // 5 selects "Levels/Lucky", which also gets the dedicated soundtrack. For any other id
            // the popup is closed and the level destroyed, but no screen is shown.
            switch (GameModel.Instance._GameState.CurrentLevel.UnlockTableId)
            {
                case 1:
                    {
			            // The id must be stored before ShowScreen, because the level screen reads
			            // it in Init to pick music and load the prefab.
			            LevelScreenView.Instance._currentLevelID = "Levels/Multiplay81";
                        ScreenHolder.Instance.ShowScreen("LevelScreen");
                        // Each case logs the same event category with a label numbered by its
                        // case, for example "Play" for 1 and "Play2" for 2.
                        MainContext.Instance.LogEvent("Button - Click", "LevelUpUnlockSlotPopup - Play", string.Empty, 0);
                        break;
                    }

                case 2:
                    {
			            LevelScreenView.Instance._currentLevelID = "Levels/Books";
                        ScreenHolder.Instance.ShowScreen("LevelScreen");
                        MainContext.Instance.LogEvent("Button - Click", "LevelUpUnlockSlotPopup - Play2", string.Empty, 0);
                        break;
                    }

                case 3:
                    {
			            LevelScreenView.Instance._currentLevelID = "Levels/Sizzling";
                        ScreenHolder.Instance.ShowScreen("LevelScreen");
                        MainContext.Instance.LogEvent("Button - Click", "LevelUpUnlockSlotPopup - Play3", string.Empty, 0);
                        break;
                    }

                case 4:
                    {
			            LevelScreenView.Instance._currentLevelID = "Levels/ChipRunner";
                        ScreenHolder.Instance.ShowScreen("LevelScreen");
                        MainContext.Instance.LogEvent("Button - Click", "LevelUpUnlockSlotPopup - Play4", string.Empty, 0);
                        break;
                    }

                case 5:
                    {
			            LevelScreenView.Instance._currentLevelID = "Levels/Lucky";
                        ScreenHolder.Instance.ShowScreen("LevelScreen");
                        MainContext.Instance.LogEvent("Button - Click", "LevelUpUnlockSlotPopup - Play5", string.Empty, 0);
                        break;
                    }

                case 6:
                    {
			            LevelScreenView.Instance._currentLevelID = "Levels/JokerPlus2";
                        ScreenHolder.Instance.ShowScreen("LevelScreen");
                        MainContext.Instance.LogEvent("Button - Click", "LevelUpUnlockSlotPopup - Play6", string.Empty, 0);
                        break;
                    }

                case 7:
                    {
			            LevelScreenView.Instance._currentLevelID = "Levels/JokerStrong";
                        ScreenHolder.Instance.ShowScreen("LevelScreen");
                        MainContext.Instance.LogEvent("Button - Click", "LevelUpUnlockSlotPopup - Play7", string.Empty, 0);
                        break;
                    }
            }
        }

        private void OkButtonClick()
        {

            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.CloseLastPopup();
        }

        public void NavigationBackClicked()
        {

            // Back navigation behaves exactly like the OK button.
            this.OkButtonClick();
        }


        public override void FadeIn()
        {

            SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

            Panel.transform.localPosition = Vector3.zero;
            Panel.transform.localScale = new Vector3(0, 0, 0);
            Panel.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);

        }

        private void FadeInComplete()
        {

        }

        public override void Init(params object[] initParams)
        {
            base.Init();

            // Ids 1 to 8 set a sprite; any other id leaves the image showing whatever sprite it
            // had before.
            switch (GameModel.Instance._GameState.CurrentLevel.UnlockTableId)
            {
                case 1: SlotImage.sprite = Slots2Sprite; break;
                case 2: SlotImage.sprite = Slots2Sprite; break;
                case 3: SlotImage.sprite = Slots3Sprite; break;
                case 4: SlotImage.sprite = Slots4Sprite; break;
                case 5: SlotImage.sprite = Slots5Sprite; break;
                case 6: SlotImage.sprite = Slots6Sprite; break;
                case 7: SlotImage.sprite = Slots7Sprite; break;
                case 8: SlotImage.sprite = Slots8Sprite; break;
            }
        }


    }
}
