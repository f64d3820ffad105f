using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This internal interface declares the methods and handlers that are used by both the
    // AdLoader and its testable proxy client.
    public interface IAdLoaderClient
    {
        // The event triggered when an ad request fails.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // The event triggered when a custom native ad is received.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Used to trigger the ad request load.
        void LoadAd(AdRequest request);
    }
}
