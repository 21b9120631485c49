using UnityEngine;

public class ProjectileGroupLinearAimLastPosition : ProjectileGroupLinear
{
    private Vector3 playerLastPostion;

    protected override void Start()
    {
        base.Start();
        Vector3 pos_Player = GameObject.Find("Player").transform.position;
        playerLastPostion = pos_Player;
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void Fire()
    {
        base.Fire();
        Vector3 direction = (playerLastPostion - transform.position).normalized;
        lastProjectileShot.SetDirection(direction);
    }
}
