// Stand-in for PathologicalGames PoolManager: PoolManager.Pools by name, and SpawnPool, a component that
// registers itself on Awake under its poolName and spawns, despawns and reuses instances of its prefabs.
// A pool's prefabs are those set on it (`prefabs`, view references) or any view by name (Views.Prefab).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
        public int Count => pools.Values.Count(p => p);
        public bool ContainsKey(string poolName) => pools.TryGetValue(poolName, out var p) && p;
        public SpawnPool this[string key] => pools.TryGetValue(key, out var p) && p ? p
            : throw new KeyNotFoundException($"A Pool with the name '{key}' not found.");
        internal void Add(SpawnPool pool) => pools[pool.poolName] = pool;
        internal void Remove(SpawnPool pool)
        {
            if (pools.TryGetValue(pool.poolName, out var p) && ReferenceEquals(p, pool)) pools.Remove(pool.poolName);
        }
    }

    /// <summary>
    /// This stub has no per-prefab pool settings, unlike PoolManager's PrefabPool, which has
    /// preloading, instance limits and culling of despawned instances. Here every despawned
    /// instance stays parked until it is reused or destroyed.
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public bool dontDestroyOnLoad;
        public List<GameObject> prefabs = new List<GameObject>();
        [NonSerialized] readonly List<(Transform instance, GameObject prefab)> spawned = new List<(Transform, GameObject)>();
        [NonSerialized] readonly List<(Transform instance, GameObject prefab)> despawned = new List<(Transform, GameObject)>();

        public Transform group => transform;

        void Awake()
        {
            if (poolName == "") poolName = name.Replace("Pool", "").Replace("(Clone)", "");
            if (dontDestroyOnLoad) DontDestroyOnLoad(gameObject);
            PoolManager.Pools.Add(this);
        }

        void OnDestroy() => PoolManager.Pools.Remove(this);

        GameObject Prefab(string prefabName) =>
            prefabs.FirstOrDefault(p => p && p.name == prefabName) ?? Views.Prefab(prefabName)
            ?? throw new KeyNotFoundException($"The prefab '{prefabName}' is not in the pool '{poolName}'.");

        public Transform Spawn(string prefabName) => Spawn(Prefab(prefabName).transform, group);
        public Transform Spawn(string prefabName, Transform parent) => Spawn(Prefab(prefabName).transform, parent);
        public Transform Spawn(Transform prefab) => Spawn(prefab, group);

        /// <summary>An instance of the prefab under parent, active: a despawned one again or a new copy.</summary>
        public Transform Spawn(Transform prefab, Transform parent)
        {
            despawned.RemoveAll(d => !d.instance);
            var i = despawned.FindIndex(d => d.prefab == prefab.gameObject);
            Transform inst;
            if (i < 0) inst = Instantiate(prefab.gameObject, parent ?? group).transform;
            else
            {
                inst = despawned[i].instance;
                despawned.RemoveAt(i);
                inst.SetParent(parent ?? group, false);
                inst.gameObject.SetActive(true);
            }
            // No message reaches the instance here, unlike PoolManager, which broadcasts OnSpawned
            // to it on spawn and OnDespawned on despawn.
            spawned.Add((inst, prefab.gameObject));
            return inst;
        }

        public bool IsSpawned(Transform instance) => spawned.Any(s => s.instance == instance);

        public void Despawn(Transform instance) => Despawn(instance, group);

        /// <summary>Deactivates a spawned instance and parks it under parent for reuse.</summary>
        public void Despawn(Transform instance, Transform parent)
        {
            int i = spawned.FindIndex(s => s.instance == instance);
            if (i < 0) { Debug.LogError($"SpawnPool {poolName}: {instance.name} wasn't spawned from this pool."); return; }
            despawned.Add(spawned[i]);
            spawned.RemoveAt(i);
            instance.gameObject.SetActive(false);
            instance.SetParent(parent, false);
        }
    }
}
