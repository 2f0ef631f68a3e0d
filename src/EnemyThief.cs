/*
 * Sends the enemy into RunAway as soon as it attacks.
 */
using UnityEngine;

public class EnemyThief : EnemyNormal {

    public override void OnAttack ()
    {
        SetState(EnemyState.RunAway);
       
    }


}
