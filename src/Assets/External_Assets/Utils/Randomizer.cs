using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// Random picks on UnityEngine.Random, and chances limited in time.
    /// </summary>
    public class Randomizer
    {
        private static Randomizer _instance;

        public static Randomizer Instance()
        {
            return _instance ?? (_instance = new Randomizer());
        }

        private readonly Dictionary<string, float> _lastSuccess = new Dictionary<string, float>();

        /// <summary>
        /// True at most once per interval (seconds) for each key, and then only with the given
        /// chance (0..1).
        /// </summary>
        public bool SanceInTime(string key, float interval, float chance)
        {
            float last;
            if (_lastSuccess.TryGetValue(key, out last) && Time.time - last < interval)
            {
                return false;
            }
            if (Random.value > chance)
            {
                return false;
            }
            _lastSuccess[key] = Time.time;
            return true;
        }

        public static T RandomObject<T>(T[] items)
        {
            return items[Random.Range(0, items.Length)];
        }

        public static T RandomFromArray<T>(T[] items)
        {
            return RandomObject(items);
        }

        public static void ShuffleList<T>(List<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                T item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }

        /// <summary>
        /// Inserts the item at a random position, not before minIndex.
        /// </summary>
        public static void RandomInsertList<T>(List<T> list, T item, int minIndex)
        {
            int from = System.Math.Min(minIndex, list.Count);
            list.Insert(Random.Range(from, list.Count + 1), item);
        }
    }
}
