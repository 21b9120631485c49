/*
 * Tests the stage timeline. FirstStageTimeline builds the scene and returns the first stage's
 * entry list, which each test fills before running any frame; the test then checks when and where
 * each entry's prefab appears.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static PlayerTests;

public class StageTests
{
    public StageTests() => Scene.Clear();

    private static List<StageTimeline> FirstStageTimeline()
    {
        Host.BuildScene();
        return GameData.Instance.stagesData[0].timeline;
    }

    [Fact]
    public void GameManagerLoadsTheFirstStageWhoseEntriesSpawnInOrderOnceTheirTimeHasPassed()
    {
        var timeline = FirstStageTimeline();
        timeline.Add(Host.Entry(0.5f, Scene.Prefab("A"), 1, 2));
        timeline.Add(Host.Entry(1, Scene.Prefab("B"), 3, 4));
        // An entry spawns only once its time is strictly passed: A (0.5 s) appears at 0.75 s and B
        // (1 s) at 1.25 s, each at its given x and y.
        Frames(2, 0.25f);
        Assert.Null(GameObject.Find("A(Clone)"));
        Frames(1, 0.25f);
        Near(new Vector3(1, 2), GameObject.Find("A(Clone)").transform.position);
        Frames(1, 0.25f);
        Assert.Null(GameObject.Find("B(Clone)"));
        Frames(1, 0.25f);
        Near(new Vector3(3, 4), GameObject.Find("B(Clone)").transform.position);
    }

    [Fact]
    public void RelativeEntryWaitsItsTimeAfterTheEntryBeforeIt()
    {
        var timeline = FirstStageTimeline();
        timeline.Add(Host.Entry(0.5f, Scene.Prefab("A"), 0, 0));
        // B waits 0.5 s from when A actually spawned (0.75 s), not from A's 0.5 s: 1.25 s is not
        // past that point, but 1.5 s is.
        timeline.Add(Host.Entry(0.5f, Scene.Prefab("B"), 0, 0, true));
        Frames(5, 0.25f);
        Assert.Null(GameObject.Find("B(Clone)"));
        Frames(1, 0.25f);
        Assert.NotNull(GameObject.Find("B(Clone)"));
    }

    [Fact]
    public void WithNoStageLoadedNothingSpawns()
    {
        var stages = Host.Make("Stages");
        stages.AddComponent<StagesController>();
        stages.SetActive(true);
        Frames(5);
        // With no built scene there is no stage data, and after five frames the scene still holds
        // a single component.
        Assert.Single(Object.FindObjectsOfType<Component>());
    }
}
