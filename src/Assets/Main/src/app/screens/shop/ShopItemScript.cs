/*
 * One shop item button. A click dispatches a signal that carries both the item instance and its
 * ItemId, so a single listener can tell which item was pressed. The item also has hooks to show or
 * hide a coin animation, switch its selected look and set its button text.
 */
using UnityEngine.UI;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Main.src.app.screens.shop
{
    public class ShopItemScript : MonoBehaviour
    {
        public Sprite unselect;
        public Sprite select;

        public string ItemId;

        public Text ButtonText;

        public Button Button;

        public Image view;

        public CoinShowAnimation coinsAnimation;
        public ColorOverride colorOverride;

        /// <summary>
        /// The sender instance is passed along, so listeners can call back into SetSelected or the
        /// coin animation methods on the item that was clicked.
        /// </summary>
        public Signal<ShopItemScript, string> SignalButtonClick = new Signal<ShopItemScript, string>();

        void Awake()
        {
            Button.onClick.AddListener(OnButtonClick);
        }

        public void CoinShowAnimation()
        {
            coinsAnimation.Show();
        }

        public void CoinHideAnimation()
        {
            coinsAnimation.Hide();
        }
        
        public void SetSelected(bool selectEnabled)
        {
            // Passing true assigns the unselect sprite and enables colorOverride. Passing false
            // assigns the select sprite and disables it.
            view.sprite = selectEnabled ? unselect : select;
            colorOverride.enabled = selectEnabled;
        }

        private void OnButtonClick()
        {
            SignalButtonClick.Dispatch(this, ItemId);
        }

        public void SetButtonText(string text)
        {
            ButtonText.text = text;
        }
    }
}
