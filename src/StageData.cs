/*
 * Describes a stage as an id plus a list of timed spawn entries, which StagesController plays in
 * list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct StageTimeline
{
    /// <summary>
    /// When true, time is measured from the previous spawn rather than from the start of the stage.
    /// </summary>
    public bool useRelativeInsteadOfAbsoluteTimeline;
    public float time;
    public string conditionKey;
    public GameObject spawnObject;
    public Vector3 position;
}

[CreateAssetMenu(fileName = "StageData", menuName = "Scriptable Objects/StageData")]
public class StageData : ScriptableObject
{
    public string stageId;
    public List<StageTimeline> timeline;
}
