/*
 * Declares an empty internal class Currency with no members or behavior.
 */
namespace Assets.Main.src.app.specialOffer
{
    class Currency
    {
    }
}
