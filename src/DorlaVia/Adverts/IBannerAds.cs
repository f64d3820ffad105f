namespace DorlaVia.Adverts
{
    /// <summary>
    /// A banner provider, found by <see cref="AAdverts"/> on its GameObject.
    /// </summary>
    public interface IBannerAds
    {
        bool ShowIfReady( BannerPosition position, BannerSize size = BannerSize.Normal );
        void Hide( BannerPosition position = BannerPosition.All );
        bool IsLoaded( BannerPosition position );
    }
}
