/// <summary>
/// Input gestures: four swipes, tap and double tap, with None first.
/// </summary>
public enum InputType
{
    None,
    SwipeUp,
    SwipeDown,
    SwipeLeft,
    SwipeRight,
    FingerTap,
    FingerDoubleTap,
}
