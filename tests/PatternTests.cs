/*
 * Checks enemy flight, projectile patterns, off-area removal, spawner timing, the boss's tether
 * cores and prefab lookup by stepping the scene frame by frame and inspecting what exists
 * afterwards. Spawn, Frames and Near come from PlayerTests through the static import, and Spawn
 * relies on the scene the constructor builds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static PlayerTests;

public class PatternTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a freshly cleared and
    /// rebuilt scene.
    /// </summary>
    public PatternTests()
    {
        Scene.Clear();
        Host.BuildScene();
    }

    private static ProjectileBase[] Projectiles() => Object.FindObjectsOfType<ProjectileBase>();

    [Fact]
    public void EnemyAFliesSwingingAboutItsLineAndFiresAFanOnceItsCreditPassesTen()
    {
        // At 2.5 s the expected point is (-20 + 5·2.5, 5 + 20·sin 2.5) ≈ (-7.5, 16.97).
        var enemy = Spawn(new Vector3(-20, 5), "EnemyA").GetComponent<EnemyBase>();
        Frames(10, 0.25f);
        Near(new Vector3(-20 + 5 * 2.5f, 5 + 20 * Mathf.Sin(2.5f)), enemy.transform.position);
        // The counts fit a credit that gains 1 per 0.25 s frame: 10 after frame ten does not pass
        // ten, 11 after frame eleven does, and firing leaves 1.
        Assert.Empty(Object.FindObjectsOfType<ProjectileGroupFan>());
        Frames(1, 0.25f);
        Assert.Single(Object.FindObjectsOfType<ProjectileGroupFan>());
        Assert.Equal(1f, (float)enemy.Get("credit"), 4);
    }

    [Fact]
    public void FanFiresSixProjectilesTowardThePlayerAndThirtyDegreesEitherSideThenRemovesItself()
    {
        // With the player at the origin, the aim from (10, 0) is (-1, 0) and ±30° gives (-0.87,
        // ±0.5); each of the three directions is fired at speeds 5 and 7.5, and both sides are
        // sorted so spawn order is ignored.
        var fan = Spawn(new Vector3(10, 0), "ProjectileGroupFan");
        Frames(1);
        var expected = new[] { "(-1.00, 0.00, 0.00)", "(-0.87, -0.50, 0.00)", "(-0.87, 0.50, 0.00)" }.SelectMany(d => new[] { d + " 5", d + " 7.5" });
        Assert.Equal(expected.Order(), Projectiles().Select(p => $"{p.Get("direction")} {p.Get("speed")}").Order());
        Assert.Null(fan.GetComponent<ProjectileGroupFan>());
    }

    [Fact]
    public void StraightProjectileSpeedsUpAlongItsDirectionWithTheWindAndFacesWhereItMoves()
    {
        var shot = Spawn(new Vector3(0, 10)).GetComponent<ProjectileBase>()
            .SetDirection(Vector3.right).SetSpeed(10).SetAcceleration(2).SetAbsoluteWindSpeed(Vector3.up);
        // Speed rises before each move, so over fifty 0.02 s frames x grows by 10 + 0.0008·Σk (k =
        // 1..50) = 11.02, not the exact 11, while wind adds 1 to y. The shot ends at speed 12 plus
        // wind 1, so it faces (12, 1).
        Frames(50, 0.02f);
        Near(new Vector3(11.02f, 11), shot.transform.position);
        Near(new Vector3(12, 1).normalized, shot.transform.right);
    }

    [Fact]
    public void EnemiesAndProjectilesOutsideThePlayAreaAreDestroyed()
    {
        var enemy = Spawn(new Vector3(29.9f, 0), "EnemyA");
        var shot = Spawn(new Vector3(-29.9f, 0));
        shot.GetComponent<ProjectileBase>().SetDirection(Vector3.left);
        Frames(1);
        // Unity's == treats destroyed objects as null: both last through one frame and are gone
        // after the second.
        Assert.True(enemy != null && shot != null);
        Frames(1);
        Assert.True(enemy == null && shot == null);
    }

    [Fact]
    public void LinearGroupFiresCountProjectilesAtItsRateAlongATurningDirectionThenRemovesItself()
    {
        var group = Host.Make("Group", null, new Vector3(0, 10)).AddComponent<ProjectileGroupLinear>();
        (group.count, group.fireRPS, group.spawnRotationalSpeed, group.speed, group.absoluteWindSpeed) = (3, 4, 90, 4, Vector2.up);
        group.gameObject.SetActive(true);
        // With 0.1 s frames the 0.25 s interval is only reached on whole frames, so shots leave at
        // 0.3, 0.6 and 0.9 s, each turned 90°/s·t = 27(i+1)° from (-1, 0).
        Frames(8);
        Assert.Equal(2, Projectiles().Length);
        Frames(1);
        var shots = Projectiles();
        for (int i = 0; i < 3; i++)
        {
            float angle = 27 * (i + 1) * Mathf.Deg2Rad;
            Near(new Vector3(-System.MathF.Cos(angle), -Mathf.Sin(angle)), (Vector3)shots[i].Get("direction"));
        }
        // Acceleration 1 is not set above, so it comes from the group's default; the group then
        // removes itself after its last shot.
        Assert.Equal((4.0, 1.0, Vector3.up), ((double)shots[2].Get("speed"), (double)shots[2].Get("acceleration"), (Vector3)shots[2].Get("absoluteWindSpeed")));
        Assert.True(group == null);
    }

    [Fact]
    public void AimLastPositionAimsWhereThePlayerWasAtItsStartAndAimLockWhereThePlayerIs()
    {
        var player = GameObject.Find("Player").transform;
        Host.Make("Last", null, new Vector3(10, 0)).AddComponent<ProjectileGroupLinearAimLastPosition>().gameObject.SetActive(true);
        Host.Make("Lock", null, new Vector3(10, 0)).AddComponent<ProjectileGroupLinearAimLock>().gameObject.SetActive(true);
        Frames(1);
        // From (10, 0), the player's starting spot (0, 0) lies to the left and its new spot (10,
        // -10) lies straight down.
        player.position = new Vector3(10, -10);
        Frames(2);
        Near(Vector3.left, (Vector3)Projectiles()[0].Get("direction"));
        Near(Vector3.down, (Vector3)Projectiles()[1].Get("direction"));
    }

    [Fact]
    public void SpawnerInstantiatesAnEnemyAEachTimeItsCooldownRunsOut()
    {
        var spawner = Host.Make("Spawner");
        // Four 0.25 s frames reach exactly 1 s and spawn nothing; the fifth spawns, so the
        // cooldown has to be exceeded, not just reached.
        spawner.AddComponent<SpawnerTest>().Set("cooldown", 1f);
        spawner.SetActive(true);
        Frames(4, 0.25f);
        Assert.Empty(Object.FindObjectsOfType<EnemyBase>());
        Frames(1, 0.25f);
        Assert.Single(Object.FindObjectsOfType<EnemyBase>());
        Frames(5, 0.25f);
        Assert.Equal(2, Object.FindObjectsOfType<EnemyBase>().Length);
    }

    [Fact]
    public void BossSendsTetherCoresThatMoveAndFireAlongTheirDirectionUntilTheirLifetimeRunsOut()
    {
        var boss = Scene.Prefab("Boss");
        boss.AddComponent<EnemyBossTest>()
            .Set("coreTetherTop", Host.MakeTetherCore("Top", new Vector3(0, 20), Vector3.down))
            .Set("coreTetherBack", Host.MakeTetherCore("Back", new Vector3(25, 0), Vector3.left))
            .Set("coreTetherBottom", Host.MakeTetherCore("Bottom", new Vector3(0, -20), Vector3.up));
        Object.Instantiate(boss);
        // No core exists by 2.75 s; by 6 s the cores are out and have fired.
        Frames(11, 0.25f);
        Assert.Empty(Object.FindObjectsOfType<TetherCore>());
        Frames(13, 0.25f);
        var cores = Object.FindObjectsOfType<TetherCore>();
        // The back core has moved only along y, and a side core only along x. Both have moved the
        // same distance, which lies between 6 and 14.25.
        var back = cores[0].transform.position - new Vector3(25, 0);
        var side = cores[1].transform.position + 20 * cores[1].direction;
        Assert.Equal((0f, 0f, System.Math.Abs(back.y)), (back.x, side.y, System.Math.Abs(side.x)));
        Assert.InRange(System.Math.Abs(back.y), 0.75f * 8, 0.75f * 19);
        Assert.Equal(new HashSet<Vector3> { Vector3.left, cores[1].direction }, Projectiles().Select(p => (Vector3)p.Get("direction")).ToHashSet());
        // Three more seconds end the lifetime of every core.
        Frames(12, 0.25f);
        Assert.Empty(Object.FindObjectsOfType<TetherCore>());
    }

    [Fact]
    public void RegistryGetsAnEntrysPrefabByKeyLeavingOutEntriesWithNoKeyOrNoPrefab()
    {
        var prefab = Scene.Prefab("A");
        var registry = new PrefabRegistry
        {
            entries = new List<PrefabEntry> { new() { key = "A", prefab = prefab }, new() { key = "", prefab = prefab }, new() { key = "C" } },
        };
        // Only entries with both a non-empty key and a prefab are found, and unknown keys also
        // give null.
        Assert.Same(prefab, registry.Get("A"));
        Assert.Null(registry.Get(""));
        Assert.Null(registry.Get("C"));
        Assert.Null(registry.Get("D"));
    }
}
