/*
 * Boss that first fires three seconds in, then every cooldown seconds. Each time it spawns a copy
 * of the back tether moving up or down and a copy of the top or bottom tether moving left or
 * right, both at one shared random speed. TetherCore gives each copy a lifetime and a tweened
 * move, and every direct child gets a linear emitter. Its overrides skip EnemyBase, so no hit
 * points, credit or play-area checks run.
 */
using UnityEngine;

public class EnemyBossTest : EnemyBase
{
    [SerializeField] private GameObject coreTetherTop;
    [SerializeField] private GameObject coreTetherBack;
    [SerializeField] private GameObject coreTetherBottom;

    private float cooldown = 10f;
    private float timer = 3f;
    private float moveDuration = 6f;

    private Vector2[] verticalSelection;
    private Vector2[] horizontalSelection;

    private GameObject[] topBottomSelection;

    protected sealed override void Start()
    {
        verticalSelection = new Vector2[]
        {
            Vector2.down, Vector2.up,
        };

        horizontalSelection = new Vector2[]
        {
            Vector2.left, Vector2.right,
        };

        topBottomSelection = new GameObject[] { coreTetherTop, coreTetherBottom };
    }

    protected sealed override void Update()
    {
        timer -= Time.deltaTime;

        if (timer <= 0)
        {
            timer = cooldown;

            // The integer Random.Range excludes its maximum, so the speed is 8 to 19.
            int randomSpeed = Random.Range(8, 20);

            TetherShot(coreTetherBack, 7, moveDuration, PickRandom(verticalSelection), randomSpeed);

            GameObject tetherCore = PickRandom(topBottomSelection);
            TetherShot(tetherCore, 7, moveDuration, PickRandom(horizontalSelection), randomSpeed);
        }
    }

    private void TetherShot(GameObject tetherCore, float rps, float duration, Vector2 directionMoving, float speed)
    {
        GameObject go = Instantiate(tetherCore);
        TetherCore tetherCoreComponent = go.GetComponent<TetherCore>();

        tetherCoreComponent.SetLifeTime(duration);
        tetherCoreComponent.Move(directionMoving * speed, duration);

        foreach (Transform child in go.transform)
        {
            ProjectileGroupLinear projectileLinear = child.gameObject.AddComponent<ProjectileGroupLinear>();
            // The fire direction comes from the prefab's serialized direction field, not from
            // directionMoving.
            projectileLinear.shootDirection = tetherCoreComponent.direction;
            // With a count this large, the children keep firing until the copy is destroyed when
            // its lifetime ends.
            projectileLinear.count = 1000000;
            projectileLinear.fireRPS = rps;
        }
    }

    private void PatternMoveLoop8()
    {
        
    }

    public T PickRandom<T>(T[] array)
    {
        return array[Random.Range(0, array.Length)];
    }
}
