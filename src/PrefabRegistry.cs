/*
 * Maps string keys to prefabs from an inspector-edited list. The lookup dictionary is built lazily
 * on the first Get and then reused, so later edits to entries are not picked up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PrefabEntry
{
    public string key;
    public GameObject prefab;
}

[CreateAssetMenu(menuName = "Scriptable Objects/Prefab Registry", fileName = "Prefab Registry")]
public class PrefabRegistry : ScriptableObject
{
    public List<PrefabEntry> entries;
    private Dictionary<string, GameObject> map;

    public GameObject Get(string key)
    {
        if (map == null) BuildMap();
        // A missing key leaves obj null, so callers get null rather than an exception.
        map.TryGetValue(key, out var obj);
        return obj;
    }

    private void BuildMap()
    {
        map = new Dictionary<string, GameObject>();
        // Entries with an empty key or a null prefab are skipped, and a repeated key keeps its
        // last prefab.
        foreach (var e in entries)
            if (!string.IsNullOrEmpty(e.key) && e.prefab != null)
                map[e.key] = e.prefab;
    }
}
