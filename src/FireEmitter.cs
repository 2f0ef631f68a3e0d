/*
 * Spawns a single "FireBall" from the damage pool at the player's position plus
 * EmitOffsetToPlayer, whatever num is.
 */
using UnityEngine;

public class FireEmitter : Emitter
{
    public Vector3 EmitOffsetToPlayer = Vector3.forward;

    public override void Emit(int num = 1)
    {
        MonoBehaviourSingleton<PoolManagerHandler>.Instance.GetDamageSpawnPool().Spawn("FireBall", MonoBehaviourSingleton<PlayerController>.Instance.GetPlayerPosition() + EmitOffsetToPlayer, Quaternion.identity);
    }
}
