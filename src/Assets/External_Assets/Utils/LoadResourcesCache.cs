using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// Loads Resources prefabs once per path and instantiates them.
    /// </summary>
    public class LoadResourcesCache
    {
        private static LoadResourcesCache _instance;
        public static LoadResourcesCache Instance
        {
            get { return _instance ?? (_instance = new LoadResourcesCache()); }
        }

        private readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        /// <summary>
        /// Instantiates the prefab at resourcePath as a new root object and returns it, or, when T
        /// is a component type, its component T. Null (and nothing left in the scene) when the
        /// prefab is missing or has no T.
        /// </summary>
        public T LoadAndInit<T>(string resourcePath) where T : Object
        {
            Object prefab;
            if (!_cache.TryGetValue(resourcePath, out prefab) || prefab == null)
            {
                prefab = Resources.Load(resourcePath);
                if (prefab == null)
                {
                    Debug.LogWarning("LoadResourcesCache: no prefab at Resources/" + resourcePath);
                    return null;
                }
                _cache[resourcePath] = prefab;
            }

            Object instance = Object.Instantiate(prefab);
            if (instance is T)
            {
                return (T)instance;
            }

            GameObject go = instance as GameObject;
            if (go != null)
            {
                T component = go.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
                Object.Destroy(go);
            }

            Debug.LogWarning("LoadResourcesCache: Resources/" + resourcePath + " has no " + typeof(T).Name);
            return null;
        }
    }
}
