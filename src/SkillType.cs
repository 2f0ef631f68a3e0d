/// <summary>
/// Skill kinds; None sits at 6, between AutoCure and ScoreAddition, and is not the default.
/// </summary>
public enum SkillType
{
    AutoMagnet,
    AutoDoubleCoin,
    AutoSuperShield,
    AutoShield,
    AutoClearObstacle,
    AutoCure,
    None,
    ScoreAddition,
    AutoGiant,
    AutoRevieve,
}
