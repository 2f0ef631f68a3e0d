/*
 * On Awake, caps the frame rate at TargetFps only when it is positive, leaving the engine's
 * setting untouched otherwise, and stops the screen from sleeping.
 */
using UnityEngine;

public class CrossGameSetting : MonoBehaviour
{
    [Header("默认帧率(-1不限帧)")]
    public int TargetFps = 30;

    private void Awake()
    {
        if (TargetFps > 0)
        {
            Application.targetFrameRate = TargetFps;
        }
        Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
    }
}
