/*
 * Shows four special offer tiles that are each bought with one tap, each next to the price of a
 * regular currency pack as its old price. Awake wires the tiles and the close button. Start
 * subscribes to PaymentsScript's good balance signal, so Init reruns and the owned flags refresh
 * after each balance change. Init pairs every special good with a regular pack by product id, and
 * InitVirtualCurrencyPack fills the tile's owned flag, id, price and old price.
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
	public class ShopPopupBestDealView : ScreenView
	{
		public GameObject Panel;
		public Button CloseButton;

		public GameObject CurrencyPack1ShopItem;
		public GameObject CurrencyPack2ShopItem;
		public GameObject CurrencyPack3ShopItem;
		public GameObject CurrencyPack4ShopItem;

		protected override void Awake ()
		{
			base.Awake ();
			CloseButton.onClick.AddListener (OnCloseButtonClick);
			CurrencyPack1ShopItem.GetComponent<ShopItemScriptSpecial>().SignalButtonClick.AddListener(CurrencyPackButtonClick);
			CurrencyPack2ShopItem.GetComponent<ShopItemScriptSpecial>().SignalButtonClick.AddListener(CurrencyPackButtonClick);
			CurrencyPack3ShopItem.GetComponent<ShopItemScriptSpecial>().SignalButtonClick.AddListener(CurrencyPackButtonClick);
			CurrencyPack4ShopItem.GetComponent<ShopItemScriptSpecial>().SignalButtonClick.AddListener(CurrencyPackButtonClick);
		}

		protected override void Start ()
		{
			base.Start ();
			PaymentsScript.Instance.SignalGoodBallanceChanged.AddListener(HandlerSignalGoodBallanceChanged);
		}

		/// <summary>
		/// Ignores which good changed and rebuilds all four tiles.
		/// </summary>
		void HandlerSignalGoodBallanceChanged (string obj)
		{
			Init ();
		}

		/// <summary>
		/// The tile's signal supplies the id and the purchase starts at once; this popup has no
		/// selection step and no buy button.
		/// </summary>
		private void CurrencyPackButtonClick(string itemId)
		{
			SoundManager.PlaySFX (SoundModel.Instance.ButtonClick);
			PaymentsScript.Instance.BuyItem (itemId);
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
			// Same slide-in from world Y 800 with an overshooting ease and a 0.2 s delay, but
			// nothing runs when it completes.
			Panel.transform.DOMoveY(800f, 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.2f);
		}

		/// <summary>
		/// Each call passes a special good and the regular pack that supplies its old price. For
		/// example, tile 1 pairs soft_currency_pack_special_1_new with soft_currency_pack_3_new.
		/// </summary>
		public override void Init (params object[] initParams)
		{
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualGoodByProductId("soft_currency_pack_special_1_new"), PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("soft_currency_pack_3_new"), CurrencyPack1ShopItem);
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualGoodByProductId("soft_currency_pack_special_2_new"), PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("soft_currency_pack_4_new"), CurrencyPack2ShopItem);
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualGoodByProductId("soft_currency_pack_special_3_new"), PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("soft_currency_pack_5_new"), CurrencyPack3ShopItem);
			InitVirtualCurrencyPack(PaymentsScript.Instance.GetVirtualGoodByProductId("soft_currency_pack_special_4_new"), PaymentsScript.Instance.GetVirtualCurrencyPackByProductId("soft_currency_pack_6_new"), CurrencyPack4ShopItem);
		}

		private void InitVirtualCurrencyPack(VirtualGood vg, VirtualCurrencyPack vgOld, GameObject shopitem)
		{
			if (vg != null)
			{
				// Ownership comes from PaymentsScript by the good's ItemId and is set before the
				// tile is activated.
				shopitem.GetComponent<ShopItemScriptSpecial>().SetIsOwned(PaymentsScript.Instance.IsItemOwned(vg.ItemId));
				shopitem.SetActive(true);
				shopitem.GetComponent<ShopItemScriptSpecial>().ItemId = vg.ItemId;
				// The cast requires a market purchase type and throws otherwise. The localized
				// string is preferred; if it is empty, Price is shown with "F" in invariant
				// culture, so 4.5 becomes "4.50".
				if (string.IsNullOrEmpty(((PurchaseWithMarket)vg.PurchaseType).MarketItem.MarketPriceAndCurrency))
				{
					shopitem.GetComponent<ShopItemScriptSpecial>().SetButtonText(((PurchaseWithMarket)vg.PurchaseType).MarketItem.Price.ToString("F", CultureInfo.InvariantCulture));
				}
				else
				{
					shopitem.GetComponent<ShopItemScriptSpecial>().SetButtonText(((PurchaseWithMarket)vg.PurchaseType).MarketItem.MarketPriceAndCurrency);
				}
			}
			// The tile shows only when both the offer and its regular pack exist; either one missing
			// hides it.
			if (vg != null && vgOld != null)
			{
				shopitem.SetActive(true);
				// The old price follows the same rule but reads the regular pack's market item.
				if (string.IsNullOrEmpty(((PurchaseWithMarket)vgOld.PurchaseType).MarketItem.MarketPriceAndCurrency))
				{
					shopitem.GetComponent<ShopItemScriptSpecial>().SetOldPriceText(((PurchaseWithMarket)vgOld.PurchaseType).MarketItem.Price.ToString("F", CultureInfo.InvariantCulture));
				}
				else
				{
					shopitem.GetComponent<ShopItemScriptSpecial>().SetOldPriceText(((PurchaseWithMarket)vgOld.PurchaseType).MarketItem.MarketPriceAndCurrency);
				}
			}
			else
			{
				shopitem.SetActive(false);
			}
		}
	}
}
