// Stand-in for the StartApp ads plugin: an ad loads and shows nothing.
namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd() { }

        /// Whether an ad was shown for the back press: never here.
        public static bool onBackPressed(string gameObjectName) => false;
    }
}
