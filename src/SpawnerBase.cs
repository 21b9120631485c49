/*
 * Start caches the shared prefab registry from GameData for subclasses to use.
 */
using UnityEngine;

public class SpawnerBase : MonoBehaviour
{
    protected PrefabRegistry prefabRegistry;

    protected virtual void Start()
    {
        prefabRegistry = GameData.Instance.prefabRegistry;
    }
}
