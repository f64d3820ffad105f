using UnityEngine;

namespace DorlaVia.DataStructures.MinMax
{
    /// <summary>
    /// A range of floats from which a random value is drawn.
    /// </summary>
    [System.Serializable]
    public class MinMaxPair
    {
        [SerializeField]
        private float _min;
        [SerializeField]
        private float _max;

        public MinMaxPair( float min, float max )
        {
            _min = min;
            _max = max;
        }

        /// <summary>
        /// A new random value between min and max on every read.
        /// </summary>
        public float RandomValue { get { return Random.Range( _min, _max ); } }
    }
}
