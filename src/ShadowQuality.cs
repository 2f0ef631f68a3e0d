using UnityEngine;

/// <summary>
/// The shadow switch that QualityManager drives: shadows on or off, and high or low quality.
/// </summary>
public class ShadowQuality : MonoBehaviour
{
    public bool ShadowEnabled = true;
    public bool HighQuality = true;

    public void EnableShadow(bool enable)
    {
        ShadowEnabled = enable;
    }

    public void SetQuality(bool high)
    {
        HighQuality = high;
    }
}
