using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Straight lines between the nodes: the point at t between node (segment + offset) and the next,
/// the last node joining the first when loop is set.
/// </summary>
public class LinearInterpolator : SplineInterpolator
{
    public override Vector3 InterpolateVector(float t, int segment, bool loop, List<Vector3> nodes, int offset)
    {
        int from = segment + offset;
        int to = loop ? (from + 1) % nodes.Count : Mathf.Min(from + 1, nodes.Count - 1);
        return Vector3.Lerp(nodes[from], nodes[to], t);
    }
}
