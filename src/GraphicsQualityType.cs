/// <summary>
/// Three graphics quality tiers, numbered Low 0, Mid 1 and High 2.
/// </summary>
public enum GraphicsQualityType
{
    Low,
    Mid,
    High,
}
