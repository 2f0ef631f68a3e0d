/// <summary>
/// Members take 0..5 in declaration order, and Physical is the default value.
/// </summary>
public enum AttackDamageType
{
	Physical,
    Fire,
    Ice,
    GoldenTouch,
	Lightning,
	KillShild
}
