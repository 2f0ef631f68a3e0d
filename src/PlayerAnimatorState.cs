/// <summary>
/// Twenty-one player animation states, covering running, jumps, jet pack phases, hits, Win and
/// Failed.
/// </summary>
public enum PlayerAnimatorState
{
    Idle,
    Run,
    Roll,
    Slide,
    Down,
    Jump,
    DoubleJump,
    PowerJump,
    LeftTurn,
    RightTurn,
    JetPackJump,
    JetPackFly,
    JetPackLand,
    CrashBack,
    Attack,
    RightSideHit,
    LeftSideHit,
    LookBack,
    CrashFront,
    Win,
    Failed,
}
