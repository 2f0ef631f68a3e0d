/*
 * Spawns the configured scenery pieces under this transform, even at level end, from the pool for
 * LordPiece.MWorldType, and recycles its children into that same pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshProducer : Producer
{
	//远景，建筑
	public List<MeshSpawnerData> WorldPieceList;

	public override void OnReset()
	{
	}

	public override void Produce(bool isLevelEnd)
	{
		if (WorldPieceList != null) {
			for (int i = 0; i < WorldPieceList.Count; i++) {
				WorldPieceList[i].TrySpawn(PoolManagerHandler.Instance.GetWorldSpawnPool(LordPiece.MWorldType), SelfTransform);
			}
		}
	}

	public override void Recycle()
	{
		while (SelfTransform.childCount > 0) {
			// The world type is read again for each child, so it has to be the type that was used
			// when these pieces were spawned.
			PoolManagerHandler.Instance.RecycleWorldMesh(SelfTransform.GetChild(0), LordPiece.MWorldType);
		}
	}
}
