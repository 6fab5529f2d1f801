using System;
using UnityEngine;

public static class BoundsExtensions
{
    /// <summary>
    /// Per axis, the gap between the two boxes: positive when they are apart by that much, negative
    /// when they overlap.
    /// </summary>
    public static Vector3 Intersects_values(this Bounds bounds, Bounds other)
    {
        Vector3 before = other.min - bounds.max;
        Vector3 after = bounds.min - other.max;
        return new Vector3(Math.Max(before.x, after.x), Math.Max(before.y, after.y), Math.Max(before.z, after.z));
    }
}
