/*
 * Shows six lucky-spin packs in a popup where the player picks one tile and then confirms with a
 * separate buy button. Awake wires each tile's click signal and the close and buy buttons, then
 * preselects the third tile. SelectItem updates the two selection fields together, and
 * OnBuySelected reads the stored id. Init looks up each pack in PaymentsScript by product id,
 * hides tiles with no pack, fills the price text and hides the coins. FadeIn slides the panel in
 * and, once it lands, plays the coin animations.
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
	public class ShopLuckySpinsPopupView : ScreenView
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
		/// Product id passed to BuyItem. SelectItem keeps it in step with m_lastSelectedItem, and
		/// Awake gives it the third pack's id before any tap.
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

			// Preselects the third tile so the buy button has a target from the start, using the
			// same product id that Init looks up for that tile.
			SelectItem(CurrencyPack3ShopItem.GetComponent<ShopItemScript>(), "lucky_spins_pack_3_new2");
		}

		/// <summary>
		/// The previous tile is deselected before the new one is marked, so at most one tile shows
		/// as selected. On the first call there is no previous tile, and only the new one changes.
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
			// Buys the id stored by the last SelectItem call, not the ItemId that Init wrote onto
			// the tile.
			PaymentsScript.Instance.BuyItem (m_lastSelectedItemId);
		}

		private void OnCloseButtonClick()
		{
			SoundManager.PlaySFX (SoundModel.Instance.ButtonClick);
			ScreenHolder.Instance.CloseLastPopup();
			SpecialOfferManager.Instance.TryToShowOfferAndWindow();
		}

		public override void FadeIn()
		{
			Panel.transform.localPosition = Vector3.zero;
			// From() starts the tween at world Y 800 and moves the panel back to the position just
			// reset, with an overshooting ease after a 0.2 s delay. Its completion starts the coin
			// animations.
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
		/// The coins are hidden first so that FadeInComplete can reveal them after the panel lands.
		/// Each pack is then found by product id and bound to its tile.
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

			//Инициализация вирутальных товаров
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("lucky_spins_pack_1_new2"), CurrencyPack1ShopItem);
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("lucky_spins_pack_2_new2"), CurrencyPack2ShopItem);
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("lucky_spins_pack_3_new2"), CurrencyPack3ShopItem);
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("lucky_spins_pack_4_new2"), CurrencyPack4ShopItem);
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("lucky_spins_pack_5_new2"), CurrencyPack5ShopItem);
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("lucky_spins_pack_6_new2"), CurrencyPack6ShopItem);
		}

		private void InitVirtualCurrencyPack(VirtualCurrencyPack vg, GameObject shopitem)
		{
			// A pack that is found re-activates the tile, undoing any earlier hide of the same
			// object.
			if (vg != null)
			{
				shopitem.SetActive(true);
				shopitem.GetComponent<ShopItemScript>().ItemId = vg.ItemId;
				// The cast requires a market purchase type; any other type throws
				// InvalidCastException here. The localized market string is preferred. When it is
				// empty, Price is shown with "F" in invariant culture, so 0.99 becomes "0.99" and
				// 2 becomes "2.00".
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
