/*
 * Spawns the configured coin lines under this transform from the coin-line pool, except at level
 * end, and recycles its children.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinLineProducer : Producer
{
	public List<SpawnerData> CoinLines;

	public override void OnReset()
	{
	}

	public override void Produce(bool isLevelEnd)
	{
		if (CoinLines != null && !isLevelEnd) {
			for (int i = 0; i < CoinLines.Count; i++) {
				CoinLines[i].TrySpawn(PoolManagerHandler.Instance.GetCoinLinesPool(), SelfTransform);
			}
		}
	}

	public override void Recycle()
	{
		// The loop ends only once each RecycleCoin call removes child 0 from this transform.
		while (SelfTransform.childCount > 0) {
			PoolManagerHandler.Instance.RecycleCoin(SelfTransform.GetChild(0));
		}
	}
}
