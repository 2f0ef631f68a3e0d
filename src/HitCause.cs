/// <summary>
/// Five hit causes: a front or side hit, an enemy attack, or a fall.
/// </summary>
public enum HitCause
{
    FrontHit,
    LeftHit,
    RightHit,
    EnemyAttack,
    FallDown,
}
