/*
 * A serializable entry that, when its rule allows, spawns one prefab picked by weighted random
 * from PrefabNameList. Random and Absolute behave as in SpawnerData. Conditional never spawns
 * here. The chosen name is not checked against the pool before Spawn is called.
 */
using PathologicalGames;
using UnityEngine;

/// <summary>
/// 道具生成器資料
/// </summary>
[System.Serializable]
public class SpawnerGroupData
{
    [System.Serializable]
    public struct NameRate
    {
        public string Name;
        /// <summary>
        /// Rate is a relative weight. An entry's chance is its Rate divided by the sum of all
        /// Rates.
        /// </summary>
        [Range(1, 100)]
        public int Rate;

        /// <summary>
        /// Builds an entry with the minimum weight of 1.
        /// </summary>
        public NameRate(string itemName)
        {
            this.Name = itemName;
            this.Rate = 1;
        }
    }

    public SpawnerRule Rule;

    [Range(0f, 1f)]
    public float Probability;

    public Vector3 Position;

    [Header("道具列表")]
    [Space(10f)]
    public NameRate[] PrefabNameList;

    /// <summary>
    /// 生成道具
    /// </summary>
    public Transform TrySpawn(SpawnPool spawnPool, Transform parent)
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
            case SpawnerRule.Conditional:
                break;
        }

        return null;
    }

    /// <summary>
    /// 產道道具
    /// </summary>
    public Transform Spawn(SpawnPool spawnPool, Transform parent)
    {
        // The weights are turned into running totals. For example, Rates 2, 3, 5 give [2, 5, 10].
        // This indexes element 0, so the list must not be empty.
        int[] rates = new int[PrefabNameList.Length];
        rates[0] = PrefabNameList[0].Rate;
        for (int i = 1; i < rates.Length; i++)
        {
            rates[i] = rates[i - 1] + PrefabNameList[i].Rate;
        }

        // Integer Range excludes the maximum, so with total 10 the roll is 0..9.
        int randomRate = UnityEngine.Random.Range(0, rates[rates.Length - 1]);
        // The first running total above the roll picks the entry. With [2, 5, 10], rolls 0–1 give
        // index 0, 2–4 give index 1, and 5–9 give index 2.
        for (int i = 0; i < rates.Length; i++)
        {
            if (randomRate < rates[i])
            {
                // randomRate is reused to hold the chosen index from here on.
                randomRate = i;
                break;
            }
        }

        NameRate nameRate = PrefabNameList[randomRate];
        string prefabName = nameRate.Name;

        //生成物件並且進行套版置中
        try
        {
            // As in SpawnerData, Position is an offset from the parent's position, or a world
            // position when there is no parent.
            if (parent)
                return spawnPool.Spawn(prefabName, parent.position + Position, Quaternion.identity, parent);
            else
                return spawnPool.Spawn(prefabName, Position, Quaternion.identity);
        }
        catch (System.Exception e)
        {
            Debug.Log(parent.parent.name + " try spawn " + prefabName + " is not exist!");
            throw;
        }
    }
}
