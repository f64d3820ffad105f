/*
 * Drives a shared update loop from one scene object: Awake runs UpdateSingleton's CoreUpdate once
 * and registers TimeoutSingleton's update function, then every frame Update calls CoreUpdate
 * again.
 */
using UnityEngine;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.Utils.time.timeoutManager;

namespace Assets.Main.src.app.utils.labs
{
    public class BasicContext : MonoBehaviour
    {

        void Awake()
        {
            UpdateSingleton.Instance.CoreUpdate();
            UpdateSingleton.Instance.Add(TimeoutSingleton.XUpdateFunction);
        }
        // Update is called once per frame
        void Update()
        {
            UpdateSingleton.Instance.CoreUpdate();
        }
    }
}
