/*
 * Special shop offer tile. A click dispatches only its ItemId through a signal, and setters fill
 * in the price text, the old price text and the owned state.
 */
using UnityEngine.UI;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Main.src.app.screens.shop
{
    public class ShopItemScriptSpecial : MonoBehaviour
    {

        public string ItemId;

        public Text ButtonText;
        public Text OldPrice;

        public Button Button;

        public GameObject Overlay;

        public Image MainImage;

        /// <summary>
        /// Unlike ShopItemScript, the signal carries only the ItemId, so a listener cannot reach
        /// the tile itself through it.
        /// </summary>
        public Signal<string> SignalButtonClick = new Signal<string>();

        void Awake()
        {
            Button.onClick.AddListener(OnButtonClick);
        }

        private void OnButtonClick()
        {
            SignalButtonClick.Dispatch(ItemId);
        }

        public void SetButtonText(string text)
        {
            ButtonText.text = text;
        }

        public void SetOldPriceText(string text)
        {
            OldPrice.text = text;
        }


        /// <summary>
        /// An owned item shows Overlay and hides MainImage. A not-owned item does the reverse.
        /// </summary>
        public void SetIsOwned(bool isOWned)
        {
            Overlay.SetActive(isOWned);
            MainImage.enabled = !isOWned;
        }
    }
}
