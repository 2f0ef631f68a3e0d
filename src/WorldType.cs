/// <summary>
/// World kinds starting from StartWorld at 0, with MaxWorldValue last at 6.
/// </summary>
public enum WorldType
{
    StartWorld = 0,
    World1,
    World2,
    World3,
    BonusWorld,
    BossWorld,
    MaxWorldValue,
}
