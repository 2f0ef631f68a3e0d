/// <summary>
/// Tutorial steps, from the start through four swipes and a double tap to the end.
/// </summary>
public enum TutorialType
{
    None,
    StartTutorial,
    SwipLeft,
    SwipRight,
    SwipUp,
    SwipDown,
    DoubleTap,
    EndTutorial,
}
