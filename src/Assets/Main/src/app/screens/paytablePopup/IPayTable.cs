
/*
 * Contract for a paytable that needs only a single initialization call.
 */
namespace Assets.Main.src.app.screens.paytablePopup
{
    interface IPayTable
    {
        void Init();
    }
}
