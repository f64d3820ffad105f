// Stand-in for Unity Ads (UnityEngine.Advertisements): the banner API. There is no ad network here:
// a banner load is answered at once through the error callback and no banner is ever loaded, so
// nothing is shown or hidden.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static class Banner
        {
            public static bool isLoaded => false;

            public static void Load(string placementId, BannerLoadOptions options) =>
                options?.errorCallback?.Invoke("No banner available (ads stand-in)");
            public static void Show(string placementId, BannerOptions options) { }
            public static void Hide(bool destroy) { }
        }
    }

    public class BannerLoadOptions
    {
        public Action loadCallback;
        public Action<string> errorCallback;
    }

    public class BannerOptions
    {
        public Action showCallback;
        public Action hideCallback;
    }
}
