/*
 * Receives the CameraAnimEnd animation event, whose handler does nothing.
 */
using UnityEngine;

public class PlayerCameraAnimEvent : MonoBehaviour
{

    // AnimEvent
    public void CameraAnimEnd()
    {
    }
}
