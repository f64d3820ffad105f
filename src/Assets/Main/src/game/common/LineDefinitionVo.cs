/*
 * Serializable record that pairs a line colour with a path of integer indices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Main.src.game.common
{
    [Serializable]
    public class LineDefinitionVo
    {
        public Color Color;
        public List<int> Path;
        /// <summary>
        /// The path list is stored by reference, not copied, so later changes the caller makes to
        /// that list show up in Path.
        /// </summary>
        public LineDefinitionVo(Color color, List<int> path)
        {
            Color = color;
            Path = path;
        }
    }
}
