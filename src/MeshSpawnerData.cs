using UnityEngine;

[System.Serializable]
public class MeshSpawnerData
{
    public MeshSpawnerData(string name, Vector3 pos)
    {
        PrefabName = name;
        Position = pos;
    }

    public string PrefabName;
    public Vector3 Position;

    /// <summary>
    /// Position is an offset from the parent's position (the world position with no parent), and
    /// rotation is always identity.
    /// </summary>
    public Transform TrySpawn(PathologicalGames.SpawnPool spawnPool, Transform parent)
    {
        try {
            if (parent) {
                return spawnPool.Spawn(PrefabName, parent.position + Position, Quaternion.identity, parent);
            }
            else {
                return spawnPool.Spawn(PrefabName, Position, Quaternion.identity);
            }
        }
        catch (System.Exception) {
            // Logs the missing prefab name, then rethrows so the caller still sees the failure.
            Debug.Log(parent.parent.name + " try spawn " + PrefabName + " is not exist!");
            throw;
        }
    }
}
