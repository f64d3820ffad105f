using UnityEngine;

/// <summary>
/// A path for effects to fly along: its waypoints in local coordinates, from start to goal.
/// MathHelper._pointOnLineMultiLine finds the point at a fraction of the way.
/// </summary>
public class PolyBezier : MonoBehaviour
{
    public Vector3[] _waypoints = new Vector3[0];
}
