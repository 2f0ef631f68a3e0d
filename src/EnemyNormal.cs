/*
 * A per-frame state machine for a basic enemy. It moves from Idle to Appear when the player comes
 * near, then to WaitForAttack, then to Attack when the player is closer still. The other states
 * are left to pool callbacks, and damage ends in Dead.
 */
using UnityEngine;

public class EnemyNormal : Enemy {

    #region implemented abstract members of Enemy

    public override void EnemyUpdate ()
    {
        switch (CurrentState)
        {
            case EnemyState.Born:
                //OnBorn handle by pool
                break;

            case EnemyState.Idle:
                // The target point is half a unit above the player's position.
                Vector3 playerPosition = MonoBehaviourSingleton<PlayerController>.Instance.SelfTransform.position + Vector3.up / 2f;
                Vector3 originalVector = playerPosition - SelfTransform.position;
                // This is a squared distance, so AppearDis and AttackDis are squared thresholds:
                // an AppearDis of 100 means 10 units.
                float mag = Vector3.SqrMagnitude(originalVector);

                if (mag <= AppearDis)
                {
                    SetState(EnemyState.Appear);
                }

                break;
            // Appear lasts one update and then passes straight to WaitForAttack.
            case EnemyState.Appear:
            //OnAppear handle by Pool
                SetState(EnemyState.WaitForAttack);    

                break;
            case EnemyState.Dead:
                //OnDead handle by pool
                break;

            case EnemyState.Attack:
                //OnAttack handle by pool
                break;
            case EnemyState.RunAway:
                //OnRunAway handle by pool
                break;
            case EnemyState.WaitForAttack:
                    playerPosition = MonoBehaviourSingleton<PlayerController>.Instance.SelfTransform.position + Vector3.up / 2f;
                    originalVector = playerPosition - SelfTransform.position;
                    mag = Vector3.SqrMagnitude(originalVector);

                    if (mag <= AttackDis)
                    {
                        SetState(EnemyState.Attack);
                    }

                break;
                default:
                     break;
        }

    }

    public override void OnBorn ()
    {
    }

    public override void OnAttack ()
    {
    }

    public override void OnAppear ()
    {
    }
    /// <summary>
    /// Gives the transform back to the pool and does not destroy it.
    /// </summary>
    public override void OnDead ()
    {
        //Pool Handled Dead
        MonoBehaviourSingleton<PoolManagerHandler>.Instance.RecycleEnemy(SelfTransform);
    }

    public override void OnRunAway ()
    {
    }

    /// <summary>
    /// Only Hp is restored here; subclasses add their own reset after calling this.
    /// </summary>
    public override void OnReset ()
    {
        Hp = InitialHp;
    }

    public override void OnSpawned()
    {
        base.OnSpawned();
        SetState(EnemyState.Born);
    }


    /// <summary>
    /// Sets the state to Dead whatever Hp was before, ignoring CanTakeDamage.
    /// </summary>
    public override void Kill (Damage damage)
    {
        SetState(EnemyState.Dead);
        Hp = 0;
    }

    public override void TakeDamage (Damage damage)
    {
        if (CanTakeDamage())
        {
            Hp -= damage.DamageValue;
            // Example: Hp 3 hit for 3 leaves 0, which is below 1, so the enemy dies.
            if (Hp < 1)
            {
                SetState(EnemyState.Dead);
            }
        }

    }
    #endregion
}
