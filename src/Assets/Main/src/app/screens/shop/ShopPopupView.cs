/*
 * Shows six soft currency packs in a popup where tapping a tile selects it and a separate buy
 * button purchases the selection. Awake wires the tile signals and the close and buy buttons, then
 * preselects the third tile. SelectItem keeps the selected tile and its id together, and
 * OnBuySelected reads that id. Init resolves each pack in PaymentsScript by product id, hides
 * missing tiles, writes the price text and hides the coins. FadeIn then slides the panel in and
 * replays the coin animations once it lands.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using System.Globalization;
using Assets.Main.src.app.model;
using Assets.Main.src.app.specialOffer;

namespace Assets.Main.src.app.screens.shop
{
	public class ShopPopupView : ScreenView
	{
		public GameObject Panel;
		public Button CloseButton;

		public GameObject CurrencyPack1ShopItem;
		public GameObject CurrencyPack2ShopItem;
		public GameObject CurrencyPack3ShopItem;
		public GameObject CurrencyPack4ShopItem;
		public GameObject CurrencyPack5ShopItem;
		public GameObject CurrencyPack6ShopItem;

		public Button BuyButton;

		/// <summary>
		/// Id bought by OnBuySelected. It is only written in SelectItem, and Awake gives it
		/// soft_currency_pack_3_new before any tap.
		/// </summary>
		private string m_lastSelectedItemId;
		private ShopItemScript m_lastSelectedItem;

		protected override void Awake ()
		{
			base.Awake ();
			CloseButton.onClick.AddListener (OnCloseButtonClick);
			BuyButton.onClick.AddListener (OnBuySelected);
			CurrencyPack1ShopItem.GetComponent<ShopItemScript>().SignalButtonClick.AddListener(CurrencyPackButtonClick);
			CurrencyPack2ShopItem.GetComponent<ShopItemScript>().SignalButtonClick.AddListener(CurrencyPackButtonClick);
			CurrencyPack3ShopItem.GetComponent<ShopItemScript>().SignalButtonClick.AddListener(CurrencyPackButtonClick);
			CurrencyPack4ShopItem.GetComponent<ShopItemScript>().SignalButtonClick.AddListener(CurrencyPackButtonClick);
			CurrencyPack5ShopItem.GetComponent<ShopItemScript>().SignalButtonClick.AddListener(CurrencyPackButtonClick);
			CurrencyPack6ShopItem.GetComponent<ShopItemScript>().SignalButtonClick.AddListener(CurrencyPackButtonClick);

			// The preselected id matches the product id Init uses for the third tile, so tile
			// highlight and purchase agree until the player taps.
			SelectItem(CurrencyPack3ShopItem.GetComponent<ShopItemScript>(), "soft_currency_pack_3_new");
		}

		/// <summary>
		/// Unmarks the previously selected tile first, so only one tile stays highlighted. On the
		/// first call no earlier tile exists.
		/// </summary>
		private void SelectItem(ShopItemScript shopItemScript, string itemId)
		{
			if (m_lastSelectedItem != null)
			{
				m_lastSelectedItem.SetSelected(false);
			}
			shopItemScript.SetSelected(true);
			m_lastSelectedItem = shopItemScript;
			m_lastSelectedItemId = itemId;
		}

		private void CurrencyPackButtonClick(ShopItemScript script, string itemId)
		{
			SoundManager.PlaySFX (SoundModel.Instance.ButtonClick);
			SelectItem(script, itemId);
		}

		private void OnBuySelected()
		{
			SoundManager.PlaySFX (SoundModel.Instance.ButtonClick);
			// Uses the stored selection id, not the ItemId that Init assigned to the tile.
			PaymentsScript.Instance.BuyItem (m_lastSelectedItemId);
		}

		private void OnCloseButtonClick()
		{
			SoundManager.PlaySFX (SoundModel.Instance.ButtonClick);
			// The popup is closed first, so the special offer check runs with this popup already
			// gone.
			ScreenHolder.Instance.CloseLastPopup();
			SpecialOfferManager.Instance.TryToShowOfferAndWindow();
		}

		public override void FadeIn()
		{
			Panel.transform.localPosition = Vector3.zero;
			// From() animates the panel from world Y 800 back to the local origin just set, after
			// a 0.2 s delay with an overshooting ease. On completion the coins are shown.
			Panel.transform.DOMoveY(800f, 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(FadeInComplete);
		}
		private void FadeInComplete()
		{ //вызывается после анимации попапа
			CurrencyPack1ShopItem.GetComponent<ShopItemScript>().CoinShowAnimation();
			CurrencyPack2ShopItem.GetComponent<ShopItemScript>().CoinShowAnimation();
			CurrencyPack3ShopItem.GetComponent<ShopItemScript>().CoinShowAnimation();
			CurrencyPack4ShopItem.GetComponent<ShopItemScript>().CoinShowAnimation();
			CurrencyPack5ShopItem.GetComponent<ShopItemScript>().CoinShowAnimation();
			CurrencyPack5ShopItem.GetComponent<ShopItemScript>().CoinShowAnimation();
			CurrencyPack6ShopItem.GetComponent<ShopItemScript>().CoinShowAnimation();
		}

		/// <summary>
		/// The coins are hidden here so that FadeInComplete can reveal them after the slide. Each
		/// tile is then bound to its pack by product id.
		/// </summary>
		public override void Init (params object[] initParams)
		{
			//анимации скрытия монеток
			CurrencyPack1ShopItem.GetComponent<ShopItemScript>().CoinHideAnimation();
			CurrencyPack2ShopItem.GetComponent<ShopItemScript>().CoinHideAnimation();
			CurrencyPack3ShopItem.GetComponent<ShopItemScript>().CoinHideAnimation();
			CurrencyPack4ShopItem.GetComponent<ShopItemScript>().CoinHideAnimation();
			CurrencyPack5ShopItem.GetComponent<ShopItemScript>().CoinHideAnimation();
			CurrencyPack5ShopItem.GetComponent<ShopItemScript>().CoinHideAnimation();
			CurrencyPack6ShopItem.GetComponent<ShopItemScript>().CoinHideAnimation();

			//Инициализация вируталкьных товаров
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("soft_currency_pack_1_new"), CurrencyPack1ShopItem);
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("soft_currency_pack_2_new"), CurrencyPack2ShopItem);
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("soft_currency_pack_3_new"), CurrencyPack3ShopItem);
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("soft_currency_pack_4_new"), CurrencyPack4ShopItem);
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("soft_currency_pack_5_new"), CurrencyPack5ShopItem);
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("soft_currency_pack_6_new"), CurrencyPack6ShopItem);
		}

		private void InitVirtualCurrencyPack(VirtualCurrencyPack vg, GameObject shopitem)
		{
			if (vg != null)
			{
				// A found pack re-activates the tile, undoing a hide from an earlier call.
				shopitem.SetActive(true);
				shopitem.GetComponent<ShopItemScript>().ItemId = vg.ItemId;
				// The cast requires a market purchase type; otherwise InvalidCastException is
				// thrown. An empty localized string falls back to Price in "F" format with
				// invariant culture, so 1.5 becomes "1.50".
				if (string.IsNullOrEmpty(((PurchaseWithMarket)vg.PurchaseType).MarketItem.MarketPriceAndCurrency))
				{
					shopitem.GetComponent<ShopItemScript>().SetButtonText(((PurchaseWithMarket)vg.PurchaseType).MarketItem.Price.ToString("F", CultureInfo.InvariantCulture));
				}
				else
				{
					shopitem.GetComponent<ShopItemScript>().SetButtonText(((PurchaseWithMarket)vg.PurchaseType).MarketItem.MarketPriceAndCurrency);
				}
			}
			else
			{
				shopitem.SetActive(false);
			}
		}
	}
}
