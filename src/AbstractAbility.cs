/// <summary>
/// Cooldown timing shared by abilities, where IsCoolDown true means charging. UpdateCoolDown adds
/// TimeManager's delta while the game is not paused, calls ActiveAbility once the elapsed time
/// passes CoolDownTime, and refreshes the UI on each charging tick. InitAbility and UseAbility
/// start a new cooldown, and ResetAbility makes the ability ready at once.
/// </summary>
public abstract class AbstractAbility : IAbility
{
	protected AbilityLevel Level;
	protected bool IsCoolDown;
	protected float CoolDownTime;
	protected float CoolDownInverval;
	public virtual void InitAbility()
	{
		this.IsCoolDown = true;
		this.CoolDownInverval = 0f;
	}
	public virtual void ResetAbility()
	{
		this.IsCoolDown = false;
		this.CoolDownInverval = 0f;
	}
	public virtual void UseAbility(Emitter emitter)
	{
		this.IsCoolDown = true;
		this.CoolDownInverval = 0f;
	}
	public virtual bool CanUseAbility()
	{
		return !this.IsCoolDown;
	}
	protected AbstractAbility(float coolDownTime, AbilityLevel level)
	{
		this.CoolDownTime = coolDownTime;
		this.Level = level;
		// This virtual call runs a subclass's InitAbility override before that subclass's
		// constructor body.
		this.InitAbility();
	}
	public void UpdateCoolDown()
	{
		if (this.IsCoolDown && !MonoBehaviourSingleton<GameController>.Instance.IsGamePaused)
		{
			this.CoolDownInverval += MonoBehaviourSingleton<TimeManager>.Instance.GetDeltaTime();
			if (this.CoolDownInverval > this.CoolDownTime)
			{
				this.ActiveAbility();
			}
			this.UpdateUI();
		}
	}
	public virtual void ActiveAbility()
	{
		this.IsCoolDown = false;
		this.CoolDownInverval = 0f;
	}
	public abstract void UpdateUI();
}
