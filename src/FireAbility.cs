/*
 * Turns the cooldown into fireball charges: each finished cooldown adds one charge, up to 1, 2 or
 * 3 depending on level, and the cooldown keeps running until the charges are full. Using the
 * ability always restarts the cooldown timer, then spends a charge and emits one fireball if any
 * charge remains.
 */
using UnityEngine;

public class FireAbility : AbstractAbility
{
	private int MaxFireBall;
	private int FreeFireBall;
	public FireAbility(float coolDownTime, AbilityLevel level) : base(coolDownTime, level)
	{
	}
	public override void InitAbility()
	{
		base.InitAbility();
		this.FreeFireBall = 0;
		this.IsCoolDown = true;
		switch (this.Level)
		{
		case AbilityLevel.Level1:
			this.MaxFireBall = 1;
			break;
		case AbilityLevel.Level2:
			this.MaxFireBall = 2;
			break;
		case AbilityLevel.Level3:
			this.MaxFireBall = 3;
			break;
		}
	}
	public override void UseAbility(Emitter emitter)
	{
		base.UseAbility(emitter);
		if (this.CanUseAbility())
		{
			this.FreeFireBall--;
			emitter.Emit(1);
		}
	}
	public override bool CanUseAbility()
	{
		return this.FreeFireBall > 0;
	}
	public override void UpdateUI()
	{
	}
	public override void ActiveAbility()
	{
		this.FreeFireBall++;
		this.CoolDownInverval = 0f;
		if (this.FreeFireBall >= this.MaxFireBall)
		{
			this.FreeFireBall = this.MaxFireBall;
			this.IsCoolDown = false;
		}
	}
}
