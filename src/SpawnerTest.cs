/*
 * Instantiates the registry's EnemyA prefab each time a countdown timer passes zero.
 */
using UnityEngine;

public class SpawnerTest : SpawnerBase
{
    [SerializeField] private float cooldown = 0.4f;

    private float timer;

    protected override void Start()
    {
        base.Start();
        timer = cooldown;
    }

    private void Update()
    {
        timer -= Time.deltaTime;
        // The overshoot is dropped on reset, so with a cooldown of 0.4 each interval runs slightly
        // over 0.4 seconds.
        if (timer < 0)
        {
            Instantiate(prefabRegistry.Get("EnemyA"));
            timer = cooldown;
        }
    }
}
