/// <summary>
/// An Interface implemented by objects that can take damage.
/// </summary>
public interface IDamageable
{
    /// <summary>
    /// Order the Hazard to kills this object.
    /// </summary>
    /// <param name='damage'>
    /// An object containing information about the damage to be dealt.
    /// </param>
    void Kill(Damage damage);

    /// <summary>
    /// Order the Hazard to apply damage to this object.
    /// </summary>
    /// <param name='damage'>
    /// An object containing information about the damage to be dealt.
    /// </param>
    void TakeDamage(Damage damage);

    /// <summary>
    /// Retrieves whether or not this object can take damage.
    /// </summary>
    bool CanTakeDamage();

    /// <summary>
    /// Kept separate from CanTakeDamage, so being alive and accepting damage are queried
    /// independently.
    /// </summary>
    bool IsAlive();
}
