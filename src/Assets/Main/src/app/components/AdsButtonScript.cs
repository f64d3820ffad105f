using Assets.Main.src.app.model;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.components
{
    /// <summary>
    /// Free-credits button that the slots offer when the balance runs low; it opens the
    /// rewarded-ad popup and hides until offered again.
    /// </summary>
    public class AdsButtonScript : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the object must start active; the last awakened instance wins.
        /// </summary>
        public static AdsButtonScript Instance;

        public Button AdsButton;

        private void Awake()
        {
            Instance = this;
            AdsButton.onClick.AddListener(AdsButtonClick);
            // Hidden until a slot offers it.
            AdsButton.gameObject.SetActive(false);
        }

        public void DecideShowButton(bool show)
        {
            AdsButton.gameObject.SetActive(show);
        }

        private void AdsButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AdsButton.gameObject.SetActive(false);
            ScreenHolder.Instance.ShowScreen("AdsMetaGamePopup");
        }
    }
}
