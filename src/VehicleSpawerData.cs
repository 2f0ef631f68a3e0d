/*
 * A SpawnerData variant for vehicles. After spawning, it sets up the instance's Vehicle component
 * with CanMove, MoveSpeed and StartMoveDisSquare. TrySpawn and Spawn hide the base methods with
 * new, so they run only when called through a VehicleSpawerData reference; through a SpawnerData
 * reference the base versions run. Only Random and Absolute spawn. Other rules return null.
 */
using PathologicalGames;
using System;
using UnityEngine;

/// <summary>
/// 環境生成器資料
/// </summary>
[System.Serializable]
public class VehicleSpawerData : SpawnerData
{
    public bool CanMove;

    public float MoveSpeed = 10f;

    /// <summary>
    /// Passed unchanged to Vehicle.ResetVehicle together with CanMove and MoveSpeed.
    /// </summary>
    public float StartMoveDisSquare = 100f;

    /// <summary>
    /// 嘗試生成移動載具
    /// </summary>
    public new Transform TrySpawn(SpawnPool spawnPool, Transform parent)
    {
        switch (Rule)
        {
            case SpawnerRule.Random:
                if (UnityEngine.Random.Range(0f, 1f) < Probability)
                {
                    return this.Spawn(spawnPool, parent);
                }
                break;
            case SpawnerRule.Absolute:
                return this.Spawn(spawnPool, parent);
        }

        return null;
    }

    /// <summary>
    /// 生成移動載具
    /// </summary>
    public new Transform Spawn(SpawnPool spawnPool, Transform parent)
    {
        //生成物件並且進行套版置中
        try
        {
            Transform vehicleTransform = null;

            // With a null parent nothing is spawned and null is returned, unlike the base Spawn.
            // There is also no name or pool check before spawning.
            if (parent != null)
            {
                vehicleTransform = spawnPool.Spawn(PrefabName, parent.position + Position, Quaternion.identity, parent);
                if (vehicleTransform != null)
                {
                    // The spawned prefab must carry a Vehicle component, because GetComponent's
                    // result is used directly.
                    vehicleTransform.GetComponent<Vehicle>().ResetVehicle(this.CanMove, this.MoveSpeed, this.StartMoveDisSquare);
                }
                else
                {
                    Debug.Log(parent.parent.name + " try spawn " + PrefabName + " is not exist!");
                }
            }

            return vehicleTransform;
        }
        catch (System.Exception e)
        {
            Debug.Log(parent.parent.name + " try spawn " + PrefabName + " is not exist!");
            throw;
        }
    }
}
