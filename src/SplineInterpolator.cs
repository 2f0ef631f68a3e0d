using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives the point at progress t (0..1) along one segment of a line of nodes.
/// </summary>
public abstract class SplineInterpolator
{
    public abstract Vector3 InterpolateVector(float t, int segment, bool loop, List<Vector3> nodes, int offset);
}
