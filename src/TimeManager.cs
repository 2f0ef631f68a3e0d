/*
 * Wraps engine time: pausing sets timeScale to 0, and resuming sets it to 1 rather than any
 * earlier value. The accelerated delta multiplies frame time by the player's acceleration; for
 * example, 2 × 0.016 gives 0.032.
 */
using UnityEngine;

public class TimeManager : MonoBehaviourSingleton<TimeManager>
{
    public void PauseTime()
    {
        Time.timeScale = 0;
    }

    public void ResumeTime()
    {
        Time.timeScale = 1;
    }

    private void Update()
    {
    }

    private void SlowTime(float lasttime, float minscale)
    {
        
    }

    public float GetDeltaTime()
    {
        return Time.deltaTime;
    }

    public float GetAccelerateDeltaTime()
    {
        return PlayerController.Instance.PlayerAccelerate * Time.deltaTime;
    }
}
