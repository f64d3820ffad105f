using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils.pool.gameObject
{
    /// <summary>
    /// Pools instances of Resources prefabs by path. Pooled objects wait inactive under one holder
    /// object that survives scene loads.
    /// </summary>
    public static class ObjectFactoryGO
    {
        private const string HOLDER_NAME = "ObjectFactoryGO";

        private static GameObject _holder;

        private static readonly Dictionary<string, Stack<PoolableItemGO>> _pools = new Dictionary<string, Stack<PoolableItemGO>>();

        private static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// Gives an active instance of the prefab at resourcePath, reused from the pool when one
        /// is free, else newly instantiated. It comes back without a parent, keeping the local
        /// position, rotation and scale it had; the caller places it. Null when the prefab is
        /// missing.
        /// </summary>
        public static PoolableItemGO _getNewObject(string resourcePath)
        {
            PoolableItemGO item = null;
            Stack<PoolableItemGO> pool;
            if (IsHolderInScene() && _pools.TryGetValue(resourcePath, out pool))
            {
                // Pooled objects can still be destroyed with the scene; those are skipped.
                while (item == null && pool.Count > 0)
                {
                    item = pool.Pop();
                }
            }

            if (item != null)
            {
                item._isInPool = false;
                item.transform.SetParent(null, false);
                item.gameObject.SetActive(true);
                return item;
            }

            GameObject prefab;
            if (!_prefabs.TryGetValue(resourcePath, out prefab) || prefab == null)
            {
                prefab = Resources.Load<GameObject>(resourcePath);
                if (prefab == null)
                {
                    Debug.LogError("ObjectFactoryGO: no prefab at Resources/" + resourcePath);
                    return null;
                }
                _prefabs[resourcePath] = prefab;
            }

            GameObject go = Object.Instantiate(prefab);
            go.SetActive(true);
            item = go.GetComponent<PoolableItemGO>();
            if (item == null)
            {
                item = go.AddComponent<PoolableItemGO>();
            }
            item._resourcePath = resourcePath;
            item._isInPool = false;
            return item;
        }

        /// <summary>
        /// Called by PoolableItemGO._destroy.
        /// </summary>
        internal static void _returnObject(PoolableItemGO item)
        {
            if (!IsHolderInScene())
            {
                _holder = new GameObject(HOLDER_NAME);
                Object.DontDestroyOnLoad(_holder);
                _pools.Clear();
            }

            item._isInPool = true;
            item.gameObject.SetActive(false);
            // Local values are kept, so the next user gets the object as its prefab laid it out
            // unless someone changed it.
            item.transform.SetParent(_holder.transform, false);

            Stack<PoolableItemGO> pool;
            if (!_pools.TryGetValue(item._resourcePath, out pool))
            {
                pool = new Stack<PoolableItemGO>();
                _pools[item._resourcePath] = pool;
            }
            pool.Push(item);
        }

        /// <summary>
        /// False when the holder was destroyed or is no longer among the scene's objects (a new
        /// world was started); its pooled objects then belong to nothing and are dropped.
        /// </summary>
        private static bool IsHolderInScene()
        {
            return _holder != null && GameObject.Find(HOLDER_NAME) == _holder;
        }
    }
}
