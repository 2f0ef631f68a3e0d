/*
 * Tilts this object each frame toward a target derived from the device's sideways acceleration,
 * easing slowly toward it.
 */
using UnityEngine;

public class RotateCameraOnAcceleration : SelfTransformMonoBehaviour
{
    private float _target;
    private float _receiver;

    private void LateUpdate()
    {
        _receiver = Input.acceleration.x * 5;
        // The factor is deltaTime × 0.1, so at 60 fps each frame closes about 0.17% of the gap. A
        // steady x of 0.5 makes the receiver 2.5, and the rotation settles toward (-2.5, 12.5, 0)
        // degrees.
        _target = Mathf.Lerp(_target, _receiver, Time.deltaTime * 0.1f);

        SelfTransform.rotation = Quaternion.Euler(
            -_target,
            _target * 5,
            0);
    }
}
