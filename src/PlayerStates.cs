/// <summary>
/// Six player states; PlayerDead comes first, so it is the default value.
/// </summary>
public enum PlayerStates
{
    PlayerDead,
    Idle,
    Running,
    Fly,
    Win,
    Faild,
}
