using UnityEngine;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// Vector helpers for the 2D effects, which move in the x/y plane (z stays 0).
    /// </summary>
    public static class MathHelper
    {
        /// <summary>
        /// The unit vector at that angle in degrees, counter-clockwise from +x: 0 gives (1, 0),
        /// 90 gives (0, 1).
        /// </summary>
        public static Vector3 VectorFromAngle(float degrees)
        {
            float radians = degrees * Mathf.Deg2Rad;
            return new Vector3(Mathf.Cos(radians), Mathf.Sin(radians), 0);
        }

        /// <summary>
        /// The unit vector pointing from `from` to `to`; zero when both are the same point.
        /// </summary>
        public static Vector3 VectorDirectionFromPosition(Vector3 from, Vector3 to)
        {
            Vector3 direction = to - from;
            float length = direction.magnitude;
            if (length < 1e-5f)
            {
                return Vector3.zero;
            }
            return direction / length;
        }

        /// <summary>
        /// The point at fraction t (0..1) of the whole length of the polyline through the
        /// waypoints; t outside 0..1 gives the first or the last point.
        /// </summary>
        public static Vector3 _pointOnLineMultiLine(Vector3[] waypoints, float t)
        {
            if (waypoints == null || waypoints.Length == 0)
            {
                return Vector3.zero;
            }
            if (waypoints.Length == 1 || t <= 0)
            {
                return waypoints[0];
            }
            if (t >= 1)
            {
                return waypoints[waypoints.Length - 1];
            }

            float total = 0;
            for (int i = 1; i < waypoints.Length; i++)
            {
                total += Vector3.Distance(waypoints[i - 1], waypoints[i]);
            }

            float left = total * t;
            for (int i = 1; i < waypoints.Length; i++)
            {
                float segment = Vector3.Distance(waypoints[i - 1], waypoints[i]);
                if (left <= segment && segment > 0)
                {
                    return Vector3.Lerp(waypoints[i - 1], waypoints[i], left / segment);
                }
                left -= segment;
            }
            return waypoints[waypoints.Length - 1];
        }
    }
}
