/// <summary>
/// Every abstract enemy hook is overridden with an empty body, so this enemy does nothing on
/// update, state changes or damage.
/// </summary>
public class EnemyFlyGiant : Enemy
{
	public override void EnemyUpdate()
	{
	}
	public override void OnBorn()
	{
	}
	public override void OnAttack()
	{
	}
	public override void OnAppear()
	{
	}
	public override void OnDead()
	{
	}
	public override void OnRunAway()
	{
	}
	public override void OnReset()
	{
	}
	public override void Kill(Damage damage)
	{
	}
	public override void TakeDamage(Damage damage)
	{
	}
}
