/*
 * Adds extension methods on Transform that read or overwrite one axis of the world or local
 * position, or of the world or local Euler angles. Each setter copies the Vector3, changes one
 * component and assigns the whole vector back. The properties return copies, so a component
 * written on the copy alone would never reach the Transform.
 */
using UnityEngine;

/// <summary>
/// Transform に便利メソッドを追加する
/// </summary>
public static class ExtraTransform
{
    /// <summary>
    /// Writes in world space, so under a parent the local position changes to hold this world x;
    /// SetLocalX writes relative to the parent instead.
    /// </summary>
    public static void SetX(this Transform transform, float x)
    {
        var position = transform.position;
        position.x = x;

        transform.position = position;
    }
    public static void SetLocalX(this Transform transform, float x)
    {
        var localPosition = transform.localPosition;
        localPosition.x = x;

        transform.localPosition = localPosition;
    }

    public static float GetX(this Transform transform)
    {
        return transform.position.x;
    }
    public static float GetLocalX(this Transform transform)
    {
        return transform.localPosition.x;
    }

    public static void SetY(this Transform transform, float y)
    {
        var position = transform.position;
        position.y = y;

        transform.position = position;
    }
    public static void SetLocalY(this Transform transform, float y)
    {
        var localPosition = transform.localPosition;
        localPosition.y = y;

        transform.localPosition = localPosition;
    }

    public static float GetY(this Transform transform)
    {
        return transform.position.y;
    }
    public static float GetLocalY(this Transform transform)
    {
        return transform.localPosition.y;
    }

    public static void SetZ(this Transform transform, float z)
    {
        var position = transform.position;
        position.z = z;

        transform.position = position;
    }
    /// <summary>
    /// Local units are in the parent's space, so under an unrotated parent with scale 2, a local z
    /// of 3 puts the child 6 world units from the parent along z.
    /// </summary>
    public static void SetLocalZ(this Transform transform, float z)
    {
        var localPosition = transform.localPosition;
        localPosition.z = z;

        transform.localPosition = localPosition;
    }

    public static float GetZ(this Transform transform)
    {
        return transform.position.z;
    }
    public static float GetLocalZ(this Transform transform)
    {
        return transform.localPosition.z;
    }



    // ---------- 回転 ----------

    /// <summary>
    /// Euler angles で設定する。
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="x"></param>
    public static void SetRotateX(this Transform transform, float x)
    {
        // The y and z read here are Unity's own decomposition of the current rotation and need not
        // match values set earlier; only x is replaced before all three are written back.
        var euler = transform.eulerAngles;
        euler.x = x;

        transform.eulerAngles = euler;
    }

    public static void SetLocalRotateX(this Transform transform, float x)
    {
        var localEuler = transform.localEulerAngles;
        localEuler.x = x;

        transform.localEulerAngles = localEuler;
    }

    /// <summary>
    /// Unity reports these angles normalised to the range 0 to 360, so after SetRotateX(-10) this
    /// returns 350.
    /// </summary>
    public static float GetRotateX(this Transform transform)
    {
        return transform.eulerAngles.x;
    }

    public static float GetLocalRotateX(this Transform transform)
    {
        return transform.localEulerAngles.x;
    }

    /// <summary>
    /// Euler angles で設定する。
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="y"></param>
    public static void SetRotateY(this Transform transform, float y)
    {
        var euler = transform.eulerAngles;
        euler.y = y;

        transform.eulerAngles = euler;
    }

    public static void SetLocalRotateY(this Transform transform, float y)
    {
        var localEuler = transform.localEulerAngles;
        localEuler.y = y;

        transform.localEulerAngles = localEuler;
    }

    public static float GetRotateY(this Transform transform)
    {
        return transform.eulerAngles.y;
    }

    public static float GetLocalRotateY(this Transform transform)
    {
        return transform.localEulerAngles.y;
    }

    /// <summary>
    /// Euler angles で設定する。
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="z"></param>
    public static void SetRotateZ(this Transform transform, float z)
    {
        var euler = transform.eulerAngles;
        euler.z = z;

        transform.eulerAngles = euler;
    }

    /// <summary>
    /// Local Euler angles are relative to the parent's rotation, so under an unrotated parent this
    /// gives the same result as SetRotateZ.
    /// </summary>
    public static void SetLocalRotateZ(this Transform transform, float z)
    {
        var localEuler = transform.localEulerAngles;
        localEuler.z = z;

        transform.localEulerAngles = localEuler;
    }

    public static float GetRotateZ(this Transform transform)
    {
        return transform.eulerAngles.z;
    }

    public static float GetLocalRotateZ(this Transform transform)
    {
        return transform.localEulerAngles.z;
    }
}
