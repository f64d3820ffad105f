/*
 * Deactivates its GameObject in Start when an inspector flag matches the running player: iOS,
 * Android, or any non-debug build. The flags combine by OR, so one match is enough. With all three
 * false the object stays active.
 */
using UnityEngine;

namespace Assets.DorlaVia.Utils
{
    public class PlatformObjectDisabler : MonoBehaviour
    {
        public bool DisableInIos;
        public bool DisableInAndroid;
        public bool DisableInRelease; 

        /// <summary>
        /// If a flag matches the platform (iOS, Android) or a release build, the whole GameObject is
        /// deactivated, along with its children.
        /// </summary>
        private void Start()
        {
            bool disable = false;
            if (DisableInIos && Application.platform == RuntimePlatform.IPhonePlayer) { disable = true; }
            if (DisableInAndroid && Application.platform == RuntimePlatform.Android) { disable = true; }
            // Debug.isDebugBuild is true in the editor and in Development Builds, so this flag
            // only acts in players built without that option.
            if (DisableInRelease && !Debug.isDebugBuild) { disable = true; }

            if (disable)
            {
                gameObject.SetActive(false);
            }
        }

        private void OnEnabled()
        {
            bool disable = false;
            if (DisableInIos && Application.platform == RuntimePlatform.IPhonePlayer) { disable = true; }
            if (DisableInAndroid && Application.platform == RuntimePlatform.Android) { disable = true; }
            if (DisableInRelease && !Debug.isDebugBuild) { disable = true; }

            if (disable)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
