/*
 * Adds a toggled shield object to the basic enemy. A reset shows it again, a kill hides it, and a
 * KillShild hit breaks it without costing health.
 */
using UnityEngine;

public class EnemyShield : EnemyNormal {

    public GameObject ShieldGameObject;

    private bool HasShield = true;


    public override void OnReset ()
    {
        base.OnReset();

        // This runs after the base reset, so Hp and the shield are both restored.
        ResetShield();
    }


    public override void Kill (Damage damage)
    {
        SetState(EnemyState.Dead);
        Hp = 0;

        BreakShield();
    }


    public override void TakeDamage (Damage damage)
    {
        if (CanTakeDamage())
        {
            // This hit only hides the shield and returns, so Hp never drops even if the shield is
            // already gone.
            if (damage.DamageType == AttackDamageType.KillShild)
            {
                BreakShield();
                return;
            }

            Hp -= damage.DamageValue;
            if (Hp < 1)
            {
                SetState(EnemyState.Dead);
            }
        }
    }



    private void BreakShield()
    {
        HasShield = false;
        ShieldGameObject.SetActive(false);
    }

    private void ResetShield()
    {
        HasShield = true;
        ShieldGameObject.SetActive(true);
    }
}
