using UnityEngine;

namespace DorlaVia.DataStructures.MinMax
{
    /// <summary>
    /// Marks a <see cref="MinMaxPair"/> field with the range its inspector slider may take.
    /// </summary>
    public class MinMaxAttribute : PropertyAttribute
    {
        public MinMaxAttribute( float min, float max )
        {
        }
    }
}
