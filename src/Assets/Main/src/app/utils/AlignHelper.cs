/*
 * Lays out the direct children of this object, minus _IgnoreListTransforms, on a grid of
 * _ItemsWidth columns whenever RefreshPosition is called with _Enabled set. Column is the index
 * modulo _ItemsWidth and row is the index divided by it, so _ItemsWidth must be at least 1. The z
 * position is reset to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Main.src.app.utils
{
    [ExecuteInEditMode()]
    public class AlignHelper : MonoBehaviour
    {
        public Transform[] _IgnoreListTransforms;
        public float _SpaceWidth;
        public float _SpaceHeight;
        public int _ItemsWidth = 1;
        public bool _CenterX;
        public float _StartX;
        public float _StartY;
        public bool _Enabled;

        public void RefreshPosition()
        {
            if (_Enabled)
            {
                // Includes this object and all deeper and inactive descendants; the filter keeps
                // only direct children not found in the ignore list.
                Transform[] arrayTransform = this.GetComponentsInChildren<Transform>(true);
                List<Transform> listTransform = new List<Transform>();

                for (int i = 0; i < arrayTransform.Length; ++i)
                {
                    Transform transf = arrayTransform[i];

                    if (transf.parent == this.gameObject.transform && IndexOf(_IgnoreListTransforms, transf) == -1)
                    {
                        listTransform.Add(transf);
                    }
                }

                float addCenterX = 0;

                // Shifts the grid so its columns center on _StartX: with 5 children, 3 columns and
                // width 10, total is 3 and the offset is -15 + 5 = -10, giving x at -10, 0 and 10.
                if (_CenterX)
                {
                    int total = listTransform.Count;
                    if (listTransform.Count >= _ItemsWidth)
                    {
                        total = _ItemsWidth;
                    }

                    addCenterX -= total * _SpaceWidth * .5f;
                    addCenterX += _SpaceWidth * .5f;
                }

                for (int i = 0; i < listTransform.Count; ++i)
                {

                    Transform transf = listTransform[i];
                    transf.localPosition = new Vector3(addCenterX + _StartX + (i % _ItemsWidth) * _SpaceWidth,
                                                        _StartY + (i / _ItemsWidth) * _SpaceHeight, 0);
                }
            }
        }

        /// <summary>
        /// Linear reference search that returns the first match or -1; the array must not be null.
        /// </summary>
        public int IndexOf(Transform[] array, Transform item)
        {
            for (int i = 0; i < array.Length; ++i)
            {
                if (array[i] == item)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
