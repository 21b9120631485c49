/*
 * Fires the configured projectile fireRPS times per second along the rotating shootDirection,
 * applying every inherited speed, acceleration and wind setting to each shot, and removes itself
 * after count shots.
 */
using UnityEngine;


public class ProjectileGroupLinear : ProjectileGroupBase
{
    protected override void Start()
    {
        base.Start();
        // A fireRPS of 5 gives 0.2 s between shots; a fireRPS of 0 gives infinity, so no shot ever
        // fires.
        timeToShot = 1 / fireRPS;
    }

    protected override void Update()
    {
        base.Update();

        timer += Time.deltaTime;

        if (timer > timeToShot)
        {
            Fire();
            // Resetting to zero throws away the leftover time, so each gap is the interval plus up
            // to one frame.
            timer = 0;
            projectileShot++;

            if (projectileShot >= count)
            {
                Destroy(this);
            }
        }
    }

    protected override void Fire()
    {
        base.Fire();
        lastProjectileShot.SetDirection(shootDirection)
            .SetSpeed(speed)
            .SetAcceleration(accelerationFactor)
            .SetAbsoluteWindSpeed(absoluteWindSpeed)
            .SetRelativeWindSpeed(relativeWindSpeed)
            .SetAbsoluteWindAcceleration(absoluteWindAcceleration)
            .SetRelativeWindAcceleration(relativeWindAcceleration);
    }
}
