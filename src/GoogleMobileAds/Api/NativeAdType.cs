namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The enum describes the native ad formats.
    /// </summary>
    public enum NativeAdType {
        /// <summary>
        /// Custom native ads.
        /// </summary>
        CustomTemplate
    };
}
