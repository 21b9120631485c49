/*
 * Supplies the frame-stepping, vector-tolerance and spawn helpers that the other test classes
 * import statically, and tests player movement, hits, immunity and hit feedback. Parallel running
 * is turned off for the assembly, so tests that share the static Scene never run at the same time.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerTests
{
    /// <summary>
    /// Each test starts from an empty scene and builds only what it needs.
    /// </summary>
    public PlayerTests() => Scene.Clear();

    public static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++) Scene.Frame(deltaTime);
    }

    /// <summary>
    /// Passes when the two vectors are within 0.001 units of each other; the failure message shows
    /// both.
    /// </summary>
    public static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"{actual} is not {expected}");

    /// <summary>
    /// Reads GameData.Instance, so it must be called after the scene is built; the default key
    /// gives a straight projectile.
    /// </summary>
    public static GameObject Spawn(Vector3 at, string key = "ProjectileStraight") =>
        Object.Instantiate(GameData.Instance.prefabRegistry.Get(key), at, Quaternion.identity);

    [Fact]
    public void PlayerMovesAtItsSpeedWhileMovementIsHeld()
    {
        var player = Host.BuildPlayer().transform;
        InputAction.Hold("Movement", new Vector2(1, 0));
        Frames(10);
        // Ten 0.1 s frames at 10 units/s give (10, 0). Five frames held down then give y = -5, and
        // zero input leaves the player still.
        Near(new Vector3(10, 0), player.position);
        InputAction.Hold("Movement", new Vector2(0, -1));
        Frames(5);
        Near(new Vector3(10, -5), player.position);
        InputAction.Hold("Movement", Vector2.zero);
        Frames(5);
        Near(new Vector3(10, -5), player.position);
    }

    [Fact]
    public void ProjectileReachingTheHitboxCostsOneHpAndIsDestroyed()
    {
        var player = Host.BuildScene();
        int hits = 0;
        player.OnHit += () => hits++;
        var shot = Spawn(Vector3.zero);
        Frames(1);
        // In the same frame, HP drops from 5 to 4, immunity starts and the shot is consumed.
        Assert.Equal((1, 4, true), (hits, (int)player.Get("hp"), player.isImmune));
        Assert.True(shot == null);
    }

    [Fact]
    public void ImmunePlayerLetsProjectilesPassUntilImmunityRunsOut()
    {
        var player = Host.BuildScene();
        Spawn(Vector3.zero);
        Frames(1, 0.25f);
        var passing = Spawn(Vector3.zero);
        // The second shot overlaps the player for six more 0.25 s frames without costing HP or
        // being destroyed; immunity ends on the frame after.
        Frames(6, 0.25f);
        Assert.Equal((4, true), ((int)player.Get("hp"), player.isImmune));
        Assert.True(passing != null);
        Frames(1, 0.25f);
        Assert.False(player.isImmune);
        Spawn(Vector3.zero);
        Frames(1);
        Assert.Equal(3, player.Get("hp"));
    }

    [Fact]
    public void ColliderNotTaggedProjectileDoesNothing()
    {
        var player = Host.BuildScene();
        var other = Host.Make("Other");
        other.AddComponent<BoxCollider2D>();
        other.SetActive(true);
        Frames(2);
        // Only colliders tagged as projectiles count, so HP stays at 5 and the other object
        // remains.
        Assert.Equal((5, false), ((int)player.Get("hp"), player.isImmune));
        Assert.True(other != null);
    }

    [Fact]
    public void HitShakesTheMainBodyAndFlashesItsMaterialOverImmunityTime()
    {
        var player = Host.BuildScene();
        var body = GameObject.Find("MainBody").transform;
        var material = body.GetComponent<SpriteRenderer>().material;
        Spawn(Vector3.zero);
        Frames(2);
        // Two frames after the hit, the body is offset only horizontally, and by at most 0.1.
        Assert.NotEqual(0, body.localPosition.x);
        Assert.InRange(System.Math.Abs(body.localPosition.x), 0, 0.1f);
        Assert.Equal(0, body.localPosition.y);
        Frames(3);
        Near(Vector3.zero, body.localPosition);
        // At 0.5 s the flash value is sin(0.4·0.2π)·0.8 ≈ 0.199. It stays non-zero through 2.0 s
        // and is 0 at 2.1 s.
        Assert.Equal(Mathf.Sin(0.4f * 0.2f * Mathf.PI) * 0.8f, material.GetFloat("_WhiteMix"), 4);
        Frames(15);
        Assert.NotEqual(0, material.GetFloat("_WhiteMix"));
        Frames(1);
        Assert.Equal(0, material.GetFloat("_WhiteMix"));
    }

    [Fact]
    public void CameraShakesOnEachHitAndIsBackOnceShakeDurationHasPassed()
    {
        Host.BuildScene();
        var camera = GameObject.Find("Camera").transform;
        Spawn(Vector3.zero);
        Frames(5);
        // The camera rests at (0, 0, -10). The second hit comes after 2.5 s and shakes it again,
        // and 4 s later the camera is back at rest.
        Assert.NotEqual(new Vector3(0, 0, -10), camera.position);
        Frames(20);
        Spawn(Vector3.zero);
        Frames(5);
        Assert.NotEqual(new Vector3(0, 0, -10), camera.position);
        Frames(40);
        Near(new Vector3(0, 0, -10), camera.position);
    }
}
