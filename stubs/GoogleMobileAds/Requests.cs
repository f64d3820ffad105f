// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): the SDK start, the ad
// request with its builder, banner sizes and the event arguments of the ad events. The plugin's
// enums AdPosition, Gender and NativeAdType and its Common client interfaces are in src/.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>There is no SDK to start here.</summary>
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        AdSize() { }
        public static readonly AdSize IABBanner = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        internal AdFailedToLoadEventArgs(string message) { Message = message; }
        public string Message { get; }
    }

    /// <summary>Arguments of a rewarded video's reward: no amount, the game decides what it pays.</summary>
    public class Reward : EventArgs { }

    /// <summary>Arguments of a loaded custom native ad; never raised here.</summary>
    public class CustomNativeEventArgs : EventArgs { }
}
