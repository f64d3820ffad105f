/*
 * Defines the concrete single-product popups, each fixing the store product id and popup prefab
 * name that ASingleProductPopupView needs. Every override ignores its arguments, so the nulls
 * passed from Awake are replaced by fixed ids. None of them passes an old product id, so no old
 * price is looked up.
 */
using Assets.Main.src.app.specialOffer;
using Soomla;
using Soomla.Store;


namespace Assets.Main.src.app.screens.shop.specialOffer

{
    public class SingleProduct1 : ASingleProductPopupView {

        /// <summary>
        /// Pack numbers run from 2 in SingleProduct1 to 6 in SingleProduct5, each paired with its
        /// own prefab name.
        /// </summary>
        protected override void SetSettings(string productCurrentId, string popUpPrefabId, string productOldId = null)
        {
            base.SetSettings("soft_currency_pack_2_new", "SignleProduct1PopUp");
        }
    }

    public class SingleProduct2 : ASingleProductPopupView{

        protected override void SetSettings(string productCurrentId, string popUpPrefabId, string productOldId = null)
        {
            base.SetSettings("soft_currency_pack_3_new", "SignleProduct2PopUp");
    }
    }
    class SingleProduct3 : ASingleProductPopupView {

        protected override void SetSettings(string productCurrentId, string popUpPrefabId, string productOldId = null)
        {
            base.SetSettings("soft_currency_pack_4_new", "SignleProduct3PopUp");
        }
    }
    public class SingleProduct4 : ASingleProductPopupView {

        protected override void SetSettings(string productCurrentId, string popUpPrefabId, string productOldId = null)
        {
            base.SetSettings("soft_currency_pack_5_new", "SignleProduct4PopUp");
        }
    }
    class SingleProduct5 : ASingleProductPopupView {

        protected override void SetSettings(string productCurrentId, string popUpPrefabId, string productOldId = null)
        {
            base.SetSettings("soft_currency_pack_6_new", "SignleProduct5PopUp");
        }
    }

}
