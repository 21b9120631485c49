/*
 * Plays a StageData timeline, spawning each entry's prefab at its position once that entry's time
 * has passed.
 */
using UnityEngine;

public class StagesController : MonoBehaviour
{
    [SerializeField] private StageData stageData;
    private float timeline;
    private float lastSpawnTime;

    private int timelineIndex;

    private void Start()
    {
    }

    private void Update()
    {
        if (!stageData) return;

        timeline += Time.deltaTime;

        var arrayTimeline = stageData.timeline;
        // At most one entry fires per frame, and entries are used strictly in list order. For
        // example, a relative entry with time 2 that follows a spawn at 5 fires once timeline
        // passes 7.
        if (timelineIndex < arrayTimeline.Count &&
            arrayTimeline[timelineIndex].time < timeline - (arrayTimeline[timelineIndex].useRelativeInsteadOfAbsoluteTimeline ? lastSpawnTime : 0))
        {
            Unravel(arrayTimeline[timelineIndex]);
            timelineIndex++;
            lastSpawnTime = timeline;
        }
    }

    public void LoadStage(StageData newStageData)
    {
        // Resetting the counters makes the new timeline start from zero at its first entry.
        timeline = 0;
        lastSpawnTime = 0;
        timelineIndex = 0;
        stageData = newStageData;
    }

    private void Unravel(StageTimeline stageTimelineData)
    {
        Instantiate(stageTimelineData.spawnObject, stageTimelineData.position, Quaternion.identity);
    }
}
