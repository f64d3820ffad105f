using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Asset keys passed to GetText, GetImageByteArray and PerformClick are expected to come from
    /// GetAvailableAssetNames.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns the id of the ad template that was used to create the ad.
        string GetTemplateId();

        // Returns the byte[] for the image corresponding to the provided key.
        byte[] GetImageByteArray(string key);

        // Returns the list of asset names for images and string assets in the ad.
        List<string> GetAvailableAssetNames();

        // Returns the text for the string asset corresponding to the given key.
        string GetText(string key);

        /// <summary>
        /// Takes the name of the asset that was tapped, one of the available asset names.
        /// </summary>
        void PerformClick(string assetName);

        void RecordImpression();
    }
}
