using UnityEngine;

namespace Assets.External_Assets.Utils.pool.gameObject
{
    /// <summary>
    /// Marks the root of a prefab instance that ObjectFactoryGO hands out; _destroy gives the
    /// object back to the pool instead of destroying it.
    /// </summary>
    public class PoolableItemGO : MonoBehaviour
    {
        /// <summary>
        /// Resources path the factory loaded this object from; null for an object that did not
        /// come from the factory.
        /// </summary>
        internal string _resourcePath;

        internal bool _isInPool;

        /// <summary>
        /// Deactivates the object and parks it in the pool for the next _getNewObject of the same
        /// path. An object that did not come from the factory is destroyed; a second call while it
        /// is already pooled does nothing.
        /// </summary>
        public void _destroy()
        {
            if (_isInPool) return;

            if (_resourcePath == null)
            {
                Destroy(gameObject);
                return;
            }

            ObjectFactoryGO._returnObject(this);
        }
    }
}
