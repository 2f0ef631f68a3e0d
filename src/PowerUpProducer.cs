/*
 * A producer that spawns power-ups into its WorldPiece from the item pool when the piece
 * initialises, and returns them when the piece is recycled. At level end nothing is produced.
 * Otherwise the coroutine tries each single entry and then each weighted group, yielding after
 * every entry, so at most one spawn happens per frame. Unlike ObstaclesProducer, the pool does not
 * depend on world type.
 */
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理 WorldPiece 道具生成器
/// </summary>
/// 
public class PowerUpProducer : Producer
{
    public List<SpawnerData> PowerUpsList;

    [Space(10f)]
    public List<SpawnerGroupData> ItemGroupList;

    public override void OnReset()
    {
    }

    public override void Produce(bool isLevelEnd)
    {
        if (isLevelEnd)
        {
            return;
        }

        StartCoroutine(NativeProduce());
    }

    IEnumerator NativeProduce()
    {
        if (PowerUpsList != null)
        {
            for (int i = 0; i < PowerUpsList.Count; i++)
            {
                PowerUpsList[i].TrySpawn(MonoBehaviourSingleton<PoolManagerHandler>.Instance.GetItemSpawnPool(), SelfTransform);
                // The yield comes after every entry, so a list of 5 items takes 5 frames even when
                // rolls fail.
                yield return null;
            }
        }

        if (ItemGroupList != null)
        {
            for (int i = 0; i < ItemGroupList.Count; i++)
            {
                 ItemGroupList[i].TrySpawn(MonoBehaviourSingleton<PoolManagerHandler>.Instance.GetItemSpawnPool(), SelfTransform);
                 yield return null;
            }
        }
    }

    public override void Recycle()
    {
        NativeRecycle();
    }

    private void NativeRecycle()
    {
        while (SelfTransform.childCount > 0)
        {
            // Removal depends on RecyclePowerUp detaching child 0 from this transform; otherwise
            // the loop never ends.
            MonoBehaviourSingleton<PoolManagerHandler>.Instance.RecyclePowerUp(SelfTransform.GetChild(0));
        }
    }
}
