/*
 * Spawns "IceBall" projectiles from the damage pool. A num of 1 spawns one ball at the player's
 * position plus EmitOffsetToPlayer. A num of 2 spawns one ball in each of three lanes. Any other
 * value spawns nothing.
 */
using UnityEngine;

public class IceEmitter : Emitter
{
    public Vector3 EmitOffsetToPlayer = Vector3.forward;
    public float FrozenDiz = 100;

    public override void Emit(int num = 1)
    {
        switch (num)
        {
            case 1:
                MonoBehaviourSingleton<PoolManagerHandler>.Instance.GetDamageSpawnPool().Spawn("IceBall", MonoBehaviourSingleton<PlayerController>.Instance.GetPlayerPosition() + EmitOffsetToPlayer, Quaternion.identity);
                break;
            case 2:
                // Starts from the player's position so y and z are kept, and only x is replaced
                // for each lane.
                Vector3 playerPos = MonoBehaviourSingleton<PlayerController>.Instance.GetPlayerPosition();
                for (int i = 0; i < 3; i++)
                {
                    // The loop index is cast to PlayerLane, so lanes 0, 1 and 2 each get a ball.
                    playerPos.x = MonoBehaviourSingleton<PlayerController>.Instance.GetLanePos((PlayerController.PlayerLane)i);
                    MonoBehaviourSingleton<PoolManagerHandler>.Instance.GetDamageSpawnPool().Spawn("IceBall", playerPos + EmitOffsetToPlayer, Quaternion.identity);
                }
                break;
            case 3:
                break;
        }
    }

}
