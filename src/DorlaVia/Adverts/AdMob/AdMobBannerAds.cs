using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;

namespace DorlaVia.Adverts.AdMob
{
    public class AdMobBannerAds : MonoBehaviour, IBannerAds
    {
        public string AndroidUnitID;
        public string IOSUnitID;
        public bool UseTestAds;
        private const string _testAdUnitId = "ca-app-pub-3940256099942544/6300978111";

        [Space(10f)]
        public int BannerReloadFrequency = 30;

        private BannerView _bannerView;
        private string _adUnitId;
        private BannerView _largeBannerView;

        // flag getting rest every time the banner is shown ('_isShown' flag is reset by user as well as BannerView 'Hide')
        private bool _isLoaded;
        private bool _isShown;

        private BannerPosition _currentAdPosition;
        private bool _isLoading;
        private float? _bannerTimeStamp;

        #region Loading

        [Header( "Loading" )]
        public bool AutoPreload = true;
        public int AutoPreloadDelay = 5;

        #endregion

        public bool IsShown { get { return _isShown; } }


        void Start()
        {
            string bannerUnitId = AndroidUnitID;
#if UNITY_IPHONE
            bannerUnitId = IOSUnitID;
#endif
            if( UseTestAds )
            {
                bannerUnitId = _testAdUnitId;
            }

            InitializeAds( bannerUnitId );

            if( AutoPreload )
            {
                StartCoroutine( DelayedLoad( AutoPreloadDelay ) );
            }
        }

        public bool ShowIfReady( BannerPosition position, BannerSize size = BannerSize.Normal )
        {
            if( _isLoaded && _bannerView != null )
            {
                if( position != _currentAdPosition )
                {
                    Debug.LogFormat( "[AdMobAds] Changing banner position to {0}", position );
                    _currentAdPosition = position;
                    _bannerView.SetPosition( GenericToAdmobPosition( position ) );
                }

                if( _isShown )
                {
                    Debug.Log( "[AdMobAds] Banner already shown" );
                    return true;
                }

                Debug.Log( "[AdMobAds] Showing Banner" );
                _bannerView.Show();
                _isShown = true;

                if( _bannerTimeStamp == null )
                {
                    _bannerTimeStamp = Time.time;
                }

                return true;
            }

            Debug.Log( "[AdMobAds].ShowIfReady() Nothing to show" );

            Load();

            return false;
        }

        public void Hide( BannerPosition position = BannerPosition.All )
        {
            if( _isLoaded && _bannerView != null )
            {
                Debug.Log( "[AdMobAds] Hiding Banner" );
                _bannerView.Hide();
                _isShown = false;

                if( _bannerTimeStamp != null && _bannerTimeStamp < Time.time - BannerReloadFrequency )
                {
                    // A new view (placed at the top) replaces the destroyed one and loads afresh.
                    InitializeAds( _adUnitId );
                    _isLoaded = false;
                    _currentAdPosition = BannerPosition.None;
                    _bannerTimeStamp = null;
                    Load();
                }
            }
            else
            {
                Debug.Log( "[AdMobAds].HideBanner() Nothing to hide" );
            }
        }

        public bool IsLoaded( BannerPosition position )
        {
            if( !_isLoaded )
            {
                Load();
            }
            return _isLoaded;
        }

        public void ForceTestAds()
        {
            InitializeAds( _testAdUnitId );
        }

        private IEnumerator DelayedLoad( float time )
        {
            yield return new WaitForSeconds( time );
            Load();
        }

        private void Load()
        {
            if( !_isLoading && _bannerView != null )
            {
                if( AdMobAdverts.AdRequest == null )
                {
                    Debug.LogWarning( "[AdMobAds] AdRequest is not setup by parent AdmobAdverts script (ads probably turned off) - will not load ad" );
                    return;
                }

                Debug.Log( "[AdMobAds] Loading Normal Banner" );
                _isLoading = true;
                _bannerView.LoadAd( AdMobAdverts.AdRequest );
            }
        }

        // Helper functions --------------------------------------------------------------------

        private AdPosition GenericToAdmobPosition( BannerPosition bannerPosition )
        {
            switch( bannerPosition )
            {
                case BannerPosition.Top:
                    return AdPosition.Top;

                case BannerPosition.Bottom:
                    return AdPosition.Bottom;

                case BannerPosition.TopLeft:
                    return AdPosition.TopLeft;

                case BannerPosition.TopRight:
                    return AdPosition.TopRight;

                case BannerPosition.BottomLeft:
                    return AdPosition.BottomLeft;

                case BannerPosition.BottomRight:
                    return AdPosition.BottomRight;

                case BannerPosition.Center:
                    return AdPosition.Center;

                default:
                    throw new ArgumentOutOfRangeException( "bannerPosition", bannerPosition, null );
            }
        }

        // Events ------------------------------------------------------------------------------

        public void HandleOnAdLoaded( object sender, EventArgs args )
        {
            Debug.Log( "[AdMobAds] Banner loaded" );
            _isLoading = false;
            _isLoaded = true;
            Hide();
        }

        public void HandleOnAdFailedToLoad( object sender, AdFailedToLoadEventArgs args )
        {
            Debug.Log( "[AdMobAds] FailedToReceiveAd event received with message: " + args.Message );
            _isLoading = false;
        }

        public void HandleOnAdOpened( object sender, EventArgs args )
        {
            Debug.Log( "[AdMobAds] Ad Opened event received" );
        }

        public void HandleOnAdClosed( object sender, EventArgs args )
        {
            Debug.Log( "[AdMobAds] Ad Closed event received" );
        }

        public void HandleOnAdLeavingApplication( object sender, EventArgs args )
        {
            Debug.Log( "[AdMobAds] Ad Leaving Application event received" );
        }

        // Setup -------------------------------------------------------------------------------

        private void InitializeAds( string adUnitId )
        {
            Debug.Log( "[AdMobAds] Initializing Banner with id: " + adUnitId );

            DisposeBannerAd( _bannerView );

            _adUnitId = adUnitId;
            _bannerView = new BannerView( adUnitId, AdSize.SmartBanner, AdPosition.Top );

            // Called when an ad request has successfully loaded.
            _bannerView.OnAdLoaded += HandleOnAdLoaded;
            // Called when an ad request failed to load.
            _bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            // Called when an ad is clicked.
            _bannerView.OnAdOpening += HandleOnAdOpened;
            // Called when the user returned from the app after an ad click.
            _bannerView.OnAdClosed += HandleOnAdClosed;
            // Called when the ad click caused the user to leave the application.
            _bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        }

        private void DisposeBannerAd( BannerView bannerView )
        {
            if( bannerView != null )
            {
                _bannerView.OnAdLoaded -= HandleOnAdLoaded;
                _bannerView.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
                _bannerView.OnAdOpening -= HandleOnAdOpened;
                _bannerView.OnAdClosed -= HandleOnAdClosed;
                _bannerView.OnAdLeavingApplication -= HandleOnAdLeavingApplication;
                bannerView.Destroy();
            }
        }
    }
}
