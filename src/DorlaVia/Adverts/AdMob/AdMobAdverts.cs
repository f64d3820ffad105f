using GoogleMobileAds.Api;
using UnityEngine;

namespace DorlaVia.Adverts.AdMob
{
    public class AdMobAdverts : AAdverts
    {
        public bool InitializeAds;
        public string AndroidAppID;
        public string IOSAppID;


        [Space(10f)]
        public string[] TestDeviceIds;

        public static AdRequest AdRequest;

        protected override void Awake()
        {
            base.Awake();

            if( !InitializeAds )
                return;

            Debug.Log( "[AdMobAds] Initializing Admob Ads" );

            string appID = "unexpected_platform";
#if UNITY_ANDROID
            appID = AndroidAppID;
#elif UNITY_IPHONE
            appID = IOSAppID;
#endif

            MobileAds.Initialize( appID );

            var adRequestBuilder = new AdRequest.Builder();

            if( TestDeviceIds != null && TestDeviceIds.Length > 0 )
            {
                for( int i=0; i<TestDeviceIds.Length; i++ )
                {
                    adRequestBuilder.AddTestDevice( TestDeviceIds[i] );
                }
            }

            AdRequest = adRequestBuilder.Build();
        }
    }
}
