namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Declaration of the equivalent of the public surface of the MobileAds singleton object.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Make all the pending configuration requests on the SDK and initialize all the mediation adapters.
        /// </summary>
        void Initialize(string appId);

        /// <summary>
        /// See <see cref="GoogleMobileAds.Api.MobileAds.SetApplicationVolume(float)"/>.
        /// </summary>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// See <see cref="GoogleMobileAds.Api.MobileAds.SetApplicationMuted(bool)"/>.
        /// </summary>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// See <see cref="GoogleMobileAds.Api.MobileAds.SetiOSAppPauseOnBackground(bool)"/>.
        /// </summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
