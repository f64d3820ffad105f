using strange.extensions.signal.impl;

namespace DorlaVia.Adverts
{
    /// <summary>
    /// A rewarded video provider, found by <see cref="AAdverts"/> on its GameObject.
    /// </summary>
    public interface IRewardedVideoAds
    {
        Signal<bool> OnVideoLoadedChangeSignal { get; }

        /// <summary>
        /// param 1 - uniqueVideoID
        /// param 2 - completed
        /// </summary>
        Signal<string, bool> OnVideoWatchResultSignal { get; }

        bool ShowIfReady( string uniqueVideoID, string adTag = null );
        bool IsLoaded( string adTag = null );
    }
}
