/*
 * Spawns the configured enemies under this transform from the enemy pool, except at level end, and
 * recycles all of its children on Recycle.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyProducer : Producer
{
	public List<SpawnerData> EnemysList;

	public override void OnReset()
	{
	}

	public override void Produce(bool isLevelEnd)
	{
		if (EnemysList != null && !isLevelEnd) {
			for (int i = 0; i < EnemysList.Count; i++) {
				EnemysList[i].TrySpawn(PoolManagerHandler.Instance.GetEnemySpawnPool(), SelfTransform);
			}
		}
	}

	public override void Recycle()
	{
		// The loop ends only once each RecycleEnemy call removes child 0 from this transform.
		while (SelfTransform.childCount > 0) {
			PoolManagerHandler.Instance.RecycleEnemy(SelfTransform.GetChild(0));
		}
	}
}
