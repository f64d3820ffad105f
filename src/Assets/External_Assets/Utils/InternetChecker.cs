using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// Whether the internet can be reached. The first check runs on first use; CHANGE_STATUS is
    /// dispatched whenever a check finds the status changed.
    /// </summary>
    public class InternetChecker
    {
        private static InternetChecker _instance;
        public static InternetChecker Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new InternetChecker();
                    _instance.CheckConnection();
                }
                return _instance;
            }
        }

        public Signal<bool> CHANGE_STATUS = new Signal<bool>();
        public bool IsInternetAvailable { get; private set; }
        public bool FirstCheckingInProgress { get; private set; } = true;

        public void CheckConnection()
        {
            bool available = Application.internetReachability != NetworkReachability.NotReachable;
            bool changed = available != IsInternetAvailable || FirstCheckingInProgress;
            IsInternetAvailable = available;
            FirstCheckingInProgress = false;
            if (changed)
            {
                CHANGE_STATUS.Dispatch(available);
            }
        }
    }
}
