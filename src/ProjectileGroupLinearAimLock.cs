/*
 * After the base firing step, this re-aims the last fired projectile at the object named Player.
 * The offset is normalized, so speed alone sets how fast it travels.
 */
using UnityEngine;

public class ProjectileGroupLinearAimLock : ProjectileGroupLinear
{
    GameObject player;

    protected override void Start()
    {
        base.Start();
        player = GameObject.Find("Player");
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void Fire()
    {
        base.Fire();
        Vector3 dir = (player.transform.position - transform.position).normalized;

        lastProjectileShot.SetDirection(dir).SetSpeed(speed);
    }
}
