/*
 * Wraps a GameObject item whose type is set with optional parameters and which can be marked
 * static.
 */
using UnityEngine;

namespace Assets.Main.src.game.engines
{
    public interface IValecItemScript
    {
        GameObject Item { get; set; }

        int _type { get; set; }
        void SetType(int type, params object[] initParams);

        bool _isStatic { get; set; }
        void SetIsStatic(bool isStatic);
    }
}
