/*
 * Linear emitter that aims every shot at where Player stood when the emitter started, replacing
 * the direction set in the base Fire; the target is never updated afterwards.
 */
using UnityEngine;

public class ProjectileGroupLinearAimLastPosition : ProjectileGroupLinear
{
    private Vector3 playerLastPosition;

    protected override void Start()
    {
        base.Start();
        playerLastPosition = GameObject.Find("Player").transform.position;
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void Fire()
    {
        base.Fire();
        Vector3 direction = (playerLastPosition - transform.position).normalized;
        lastProjectileShot.SetDirection(direction);
    }
}
