/*
 * Sets a one-time flag on its first attack callback; the flag is cleared again on reset.
 */
using UnityEngine;

public class EnemyShieldWizard : EnemyShield {

    private bool HasConjure = false;
    public override void OnReset ()
    {
        base.OnReset();
        this.HasConjure = false;
    }
    public override void OnAttack ()
    {
        if (HasConjure)
        {
            return;
        }

        this.Conjure();
    }

    private void Conjure()
    {
        this.HasConjure = true;
    }
}
