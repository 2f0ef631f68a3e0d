/// <summary>
/// Ability contract. CanUseAbility reports whether the ability can be used in its current state.
/// </summary>
public interface IAbility
{
    void InitAbility();

    void ResetAbility();

    /// <summary>
    /// Retrieves whether or not this ability can be used based on its
    /// current state.
    /// </summary>
    bool CanUseAbility();

    void UseAbility(Emitter emitter);

    void UpdateCoolDown();

    void ActiveAbility();
}
