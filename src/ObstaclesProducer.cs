/*
 * A producer that fills its WorldPiece with obstacles and vehicles when the piece initialises, and
 * returns them to the pool when the piece is recycled. Produce does nothing at level end.
 * Otherwise a coroutine tries every obstacle entry, waits one frame, tries every vehicle entry,
 * then waits again. Both kinds spawn into the obstacle pool for the owning piece's world type and
 * are parented to this transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理WorldPiece產生障礙物與載具的物件生成器
/// </summary>
/// 
public class ObstaclesProducer : Producer
{
    public List<SpawnerData> ObstaclesList;
    public List<VehicleSpawerData> VehicleSpawerList;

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
        if (ObstaclesList != null)
        {
            for (int i = 0; i < ObstaclesList.Count; i++)
            {
                // The pool is looked up through LordPiece, so this needs an owning WorldPiece.
                ObstaclesList[i].TrySpawn(MonoBehaviourSingleton<PoolManagerHandler>.Instance.GetObstacleSpawnPool(LordPiece.MWorldType), SelfTransform);
            }
        }

        // 地圖產生分幀
        yield return null;

        if (VehicleSpawerList != null)
        {
            for (int i = 0; i < VehicleSpawerList.Count; i++)
            {
                // The list's element type is VehicleSpawerData, so its hiding TrySpawn runs and
                // configures each vehicle after spawning.
                VehicleSpawerList[i].TrySpawn(MonoBehaviourSingleton<PoolManagerHandler>.Instance.GetObstacleSpawnPool(LordPiece.MWorldType), SelfTransform);

            }
        }

        // 地圖產生分幀
        yield return null;
    }

    public override void Recycle()
    {
        NativeRecycle();
    }

    private void NativeRecycle()
    {
        // Each pass hands child 0 to RecycleObstacle. The loop only ends if that call detaches the
        // child from this transform.
        while (SelfTransform.childCount > 0)
        {
            MonoBehaviourSingleton<PoolManagerHandler>.Instance.RecycleObstacle(SelfTransform.GetChild(0), LordPiece.MWorldType);
        }
    }
}
