using UnityEngine;

namespace Assets.DorlaVia.Utils
{
    public class PlatformObjectDisabler : MonoBehaviour
    {
        public bool DisableInIos;
        public bool DisableInAndroid;
        public bool DisableInRelease; 

        /// <summary>
        /// If either flag is set, the whole GameObject is deactivated, along with its children.
        /// </summary>
        private void Start()
        {
            // Start runs once, so the object stays off unless something reactivates it.
            bool disable = false;
            if (DisableInAndroid) { disable = true; }
            if (DisableInRelease) { disable = true; }

            if (disable)
            {
                gameObject.SetActive(false);
            }
        }

        private void OnEnabled()
        {
            bool disable = false;
            if (DisableInAndroid) { disable = true; }
            if (DisableInRelease) { disable = true; }

            if (disable)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
