/// <summary>
/// Three ability levels whose values run from 1 to 3, not from 0.
/// </summary>
public enum AbilityLevel
{
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
}
