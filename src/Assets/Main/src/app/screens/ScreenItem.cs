/*
 * Holds the record for one screen or popup that ScreenHolder manages: its id (also its Resources
 * prefab name), its instance, and the flags that decide stacking, hiding and the loading overlay.
 */
using UnityEngine;

namespace Assets.Main.src.app.screens
{
    [System.Serializable]
    public class ScreenItem {
        public string ScreenId;
        /// <summary>
        /// Null until the screen is first shown, when ScreenHolder creates it from the prefab named
        /// by ScreenId.
        /// </summary>
        public GameObject Screen;
        public bool IsPopup;
        public bool InitPreloader;
        public bool FirstTimePreloader;
        public bool HideScreensUnder = true;

        public ScreenItem(
            string screenId, 
            GameObject screen,
            bool isPopup,
            bool hideScreensUnder,
            bool initPreloader,
            bool firstTimePreloader
            
        ) {
            ScreenId = screenId;
            Screen = screen;
            IsPopup = isPopup;
            HideScreensUnder = hideScreensUnder;
            InitPreloader = initPreloader;
            FirstTimePreloader = firstTimePreloader;
        }
    }
}
