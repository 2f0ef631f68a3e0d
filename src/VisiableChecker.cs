/*
 * Forwards Unity's renderer visibility callbacks as events; Coin subscribes from its child to
 * start and stop its rotation and collection checks.
 */
using UnityEngine;

public class VisiableChecker : MonoBehaviour
{
    public event System.Action OnVisiable;
    public event System.Action OnInVisiable;

    public void OnBecameVisible()
    {
        if (OnVisiable != null)
            OnVisiable();
    }

    public void OnBecameInvisible()
    {
        if (OnInVisiable != null)
            OnInVisiable();
    }
}
