/// <summary>
/// In-run UI state: IsGameEnd tells whether the run has ended.
/// </summary>
public class Ace_IngameUiControl
{
    public static bool IsGameEnd;
}
