using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns only the coins and power-ups that lie before the point where the jetpack flight ends.
/// </summary>
public class FlyCoinLineProducer : CoinLineProducer
{
	//PowerUp
	public List<SpawnerData> PowerUpDatas;
	//keep the play-jetpack end z coordinate
	float _playerFlyDis;
	public void Awake()
	{
	}
	//update the producer
	public override void Produce(bool isLevelEnd)
	{
		_playerFlyDis = PlayerController.Instance.PlayerJetPackEndPosZ;
		if (CoinLines != null) {
			for (int i = 0; i < CoinLines.Count; i++) {
				//when the item z distance from create position is less than player-jetpack end z coordinate 
				if (CoinLines[i].Position.z + SelfTransform.position.z + FlyCoinManager.Instance.OffsetToPlayer < _playerFlyDis) {
					CoinLines[i].TrySpawn(PoolManagerHandler.Instance.GetCoinLinesPool(), SelfTransform);
				}
				else {
					//sorted  quit circle and update next time.
					break;
				}
			}
		}
		if (PowerUpDatas != null) {
			for (int i = 0; i < PowerUpDatas.Count; i++) {
				if (PowerUpDatas[i].Position.z + SelfTransform.position.z + FlyCoinManager.Instance.OffsetToPlayer < _playerFlyDis) {
					PowerUpDatas[i].TrySpawn(PoolManagerHandler.Instance.GetItemSpawnPool(), SelfTransform);
				}
				else {
					//sorted  quit circle and update next time.
					break;
				}
			}
		}
	}

	public override void Recycle()
	{
		while (SelfTransform.childCount > 0) {
			Transform tempChild = SelfTransform.GetChild(0);
			// Coins and power-ups share this parent, so each child goes back to the pool it came
			// from.
			if (tempChild.GetComponent<Coin>() != null) {
				PoolManagerHandler.Instance.RecycleCoin(tempChild);
			}
			else {
				//Ignore particle effects recycling. Because effects all died.
				PoolManagerHandler.Instance.RecycleItem(tempChild);
			}
		}
	}
}
