/*
 * Serializable per-package promotion state; the constructor sets only the package name, leaving
 * counts at zero, strings null and flags false.
 */
using System;

namespace Assets.Main.src.app.model
{
    [Serializable]
    public class CrossPromoItemVO
    {
        public string _PackageName;
        public Int32 _Impressions;
        public Int32 _LastServerReward;
        public string _LastServerPictureURL;
        public bool _IsRewarded;
        public bool _InstallAccepted;


        public CrossPromoItemVO(string PackageName)
        {
            _PackageName = PackageName;
        }
    }
}
