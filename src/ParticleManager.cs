/*
 * Spawns named effect prefabs from the particle pool at a position with no rotation; the methods
 * differ only in the prefab name.
 */
using UnityEngine;
using PathologicalGames;

public class ParticleManager : MonoBehaviourSingleton<ParticleManager> 
{
	public void PlayExplodeParticle(Vector3 pos)
	{
		// Nothing here despawns the effect; PoolManagerHandler.RecycleParticle returns it to the
		// pool.
		PoolManagerHandler.Instance.GetParticlePool().Spawn("Explode",pos,Quaternion.identity);
	}

	public void PlayObstacleBroken (Vector3 position)
	{
		PoolManagerHandler.Instance.GetParticlePool().Spawn("Crash",position,Quaternion.identity);
	}

	public void PlayUpgradeParticle(Vector3 position)
	{
		Transform particle = PoolManagerHandler.Instance.GetParticlePool().Spawn("Upgrade",position,Quaternion.identity);
		particle.position = position;
	}

	public void PlayReviveParticle(Vector3 position)
	{
		PoolManagerHandler.Instance.GetParticlePool().Spawn("Revive",position,Quaternion.identity);
	}
}
