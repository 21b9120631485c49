/*
 * Holds scene-wide stage and prefab data, reached through a static Instance set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static GameData Instance;
    public List<StageData> stagesData;

    public PrefabRegistry prefabRegistry;

    void Awake()
    {
        Instance = this;
    }
}
