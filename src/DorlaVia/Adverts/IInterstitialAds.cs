using strange.extensions.signal.impl;

namespace DorlaVia.Adverts
{
    /// <summary>
    /// An interstitial provider, found by <see cref="AAdverts"/> on its GameObject.
    /// </summary>
    public interface IInterstitialAds
    {
        Signal<bool> OnInterstitialLoadedChangeSignal { get; }
        Signal OnInterstitialClosedSignal { get; }

        bool ShowIfReady( string adTag = null );
        bool IsLoaded( string adTag = null );
    }
}
