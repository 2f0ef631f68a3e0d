/*
 * Adds a Vector3 extension that returns a new vector with each component made non-negative, e.g.
 * (-1, 2, -3) becomes (1, 2, 3).
 */
using UnityEngine;

public static class ExtraVector3 {

    /// <summary>
    /// 获得绝对值
    /// </summary>
    /// <param name="vector3"></param>
    /// <returns></returns>
    public static Vector3 GetAbs(this Vector3 vector3)
    {
        return new Vector3(vector3.x < 0 ? -vector3.x : vector3.x, vector3.y < 0 ? -vector3.y : vector3.y, vector3.z < 0 ? -vector3.z : vector3.z);
    }
}
