/*
 * A serializable spawn entry that decides whether to spawn and places one pooled prefab at
 * Position relative to a parent. Random spawns when a uniform roll is below Probability.
 * Conditional asks ConditionManager for a condition, uses its Content as the prefab name, and
 * activates the condition only when a transform came back. Absolute always attempts a spawn. Spawn
 * logs and returns null for an empty or unknown name.
 */
using PathologicalGames;
using System;
using UnityEngine;

/// <summary>
/// 生成器資料
/// </summary>
[System.Serializable]
public class SpawnerData
{
    public SpawnerRule Rule;

    [Range(0f, 1f)]
    public float Probability;

    public string PrefabName;

    public Vector3 Position;

    /// <summary>
    /// 生成道具
    /// </summary>
    public Transform TrySpawn(SpawnPool spawnPool, Transform parent)
    {
        switch (Rule)
        {
            case SpawnerRule.Random:
                // The float Range includes both ends. So Probability 0.3 spawns on a roll of 0.25
                // but not on 0.3, and 0 never spawns.
                if (UnityEngine.Random.Range(0f, 1f) < Probability)
                {
                    return this.Spawn(spawnPool, parent);
                }
                break;
            case SpawnerRule.Conditional:
                Condition condition = MonoBehaviourSingleton<ConditionManager>.Instance.GetCondition(null);
                if (condition != null && !string.IsNullOrEmpty(condition.Content))
                {
                    // The assignment persists on this entry, so the last condition's name stays in
                    // PrefabName after the call.
                    PrefabName = condition.Content;
                    Transform spawnerTransform = this.Spawn(spawnPool, parent);
                    if (spawnerTransform != null)
                    {
                        MonoBehaviourSingleton<ConditionManager>.Instance.ActiveCondition(condition);
                    }
                }
                break;
            case SpawnerRule.Absolute:
                return this.Spawn(spawnPool, parent);
        }

        return null;
    }

    /// <summary>
    /// 產生
    /// </summary>
    public Transform Spawn(SpawnPool spawnPool, Transform parent)
    {
        //檢查製作文件填入道具名稱是否正確
        if (string.IsNullOrEmpty(PrefabName))
        {
            // Both error messages read parent.parent.name, so this path expects a parent that
            // itself has a parent.
            Debug.LogError(parent.parent.name + " / " + parent.name + " have any data with out name");
            return null;
        }

        // Checking the pool's prefab table first turns an unknown name into a logged null instead
        // of a spawn failure.
        if (!spawnPool.prefabs.ContainsKey(PrefabName))
        {
            Debug.LogError(parent.parent.name + " try spawn " + PrefabName + " is not exist!");
            return null;
        }

        //生成物件並且進行套版置中
        try
        {
            // Position is an offset added to the parent's world position (the world position when
            // there is no parent), and the spawned object gets no rotation.
            if (parent)
                return spawnPool.Spawn(PrefabName, parent.position + Position, Quaternion.identity, parent);
            else
                return spawnPool.Spawn(PrefabName, Position, Quaternion.identity);
        }
        catch (Exception e)
        {
            Debug.Log(parent.parent.name + " try spawn " + PrefabName + " is not exist!");
            // After logging, the original exception is rethrown, so callers still see the failure.
            throw;
        }
    }
}
