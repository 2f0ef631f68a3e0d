/// <summary>
/// Four swipe directions plus None, which comes last rather than being the default.
/// </summary>
public enum SwipeDir
{
    Up,
    Down,
    Left,
    Right,
    None,
}
