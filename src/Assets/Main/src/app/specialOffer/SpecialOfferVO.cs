/*
 * Serializable record of the running offer: its definition id and the button variant picked in
 * CreateOffer.
 */
using System;


namespace Assets.Main.src.app.specialOffer
{
	[Serializable]
	public class SpecialOfferVO
	{
		public const String VARINAT_BUTTON_DEFAULT = "variantButtonDefault";
		public const String VARINAT_BUTTON_CLAIM = "variantButtonClaim";
		public const String VARINAT_BUTTON_BUY = "variantButtonBuy";
		public String _Id;
		public String _VariantButton;

		public SpecialOfferVO ()
		{
		}
	}
}
