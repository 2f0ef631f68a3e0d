// Stand-in for the PathologicalGames PoolManager plug-in: a working replacement of the called
// members. A SpawnPool registers under its poolName (default: its object's name without "Pool")
// when it wakes; Spawn clones a prefab of its list or reuses a despawned instance, parents it,
// activates it and sends OnSpawned; Despawn sends OnDespawned, deactivates it and keeps it for reuse.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    [Serializable]
    public class PrefabPool
    {
        /// <summary>
        /// Only the prefab is kept, so nothing is preloaded and no instance limit applies; the
        /// plug-in's PrefabPool also has preloadAmount and limit settings and preloads instances
        /// when the pool starts.
        /// </summary>
        public Transform prefab;
    }

    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
        public SpawnPool this[string name] { get { return pools[name]; } }
        internal void Add(SpawnPool pool) { pools[pool.poolName] = pool; }
        internal void Remove(SpawnPool pool) { SpawnPool p; if (pools.TryGetValue(pool.poolName, out p) && p == pool) pools.Remove(pool.poolName); }
        public bool Destroy(string poolName)
        {
            SpawnPool pool;
            if (!pools.TryGetValue(poolName, out pool)) return false;
            pools.Remove(poolName);
            UnityEngine.Object.Destroy(pool.gameObject);
            return true;
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();
        public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        readonly Dictionary<string, List<Transform>> idle = new Dictionary<string, List<Transform>>();
        readonly Dictionary<Transform, string> spawned = new Dictionary<Transform, string>();

        public Transform group { get { return transform; } }

        void Awake()
        {
            if (poolName == "") poolName = gameObject.name.Replace("Pool", "");
            foreach (PrefabPool p in _perPrefabPoolOptions)
                if (p.prefab != null) prefabs[p.prefab.name] = p.prefab;
            PoolManager.Pools.Add(this);
        }

        void OnDestroy() { PoolManager.Pools.Remove(this); }

        public Transform Spawn(string prefabName, Transform parent) { return Spawn(prefabName, Vector3.zero, Quaternion.identity, parent); }
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot) { return Spawn(prefabName, pos, rot, group); }
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot, Transform parent)
        {
            Transform prefab = prefabs[prefabName];
            List<Transform> free;
            Transform inst = null;
            if (idle.TryGetValue(prefabName, out free))
            {
                free.RemoveAll(t => t == null);
                if (free.Count > 0) { inst = free[0]; free.RemoveAt(0); }
            }
            if (inst == null)
            {
                inst = Instantiate(prefab, pos, rot, parent);
                inst.name = prefab.name + (spawned.Count + 1).ToString("000");
            }
            else
            {
                inst.SetParent(parent, false);
                inst.position = pos; inst.rotation = rot;
                inst.gameObject.SetActive(true);
            }
            spawned[inst] = prefabName;
            inst.gameObject.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        public void Despawn(Transform instance) { Despawn(instance, group); }
        public void Despawn(Transform instance, float seconds, Transform parent)
        {
            EngineLoop.Delay(seconds, () => { if (this != null && instance != null && spawned.ContainsKey(instance)) Despawn(instance, parent); });
        }
        public void Despawn(Transform instance, Transform parent)
        {
            string prefabName;
            // An instance this pool did not spawn is unparented and destroyed here; the plug-in's
            // SpawnPool logs an error and leaves it as it is.
            if (!spawned.TryGetValue(instance, out prefabName)) { instance.SetParent(null); Destroy(instance.gameObject); return; }
            spawned.Remove(instance);
            instance.gameObject.SendMessage("OnDespawned", null, SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
            instance.SetParent(parent, false);
            if (!idle.ContainsKey(prefabName)) idle[prefabName] = new List<Transform>();
            idle[prefabName].Add(instance);
        }

    }
}
