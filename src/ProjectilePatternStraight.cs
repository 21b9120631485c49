/*
 * Moves along direction at an accelerating speed, plus absolute wind and wind relative to the
 * current heading. FixedUpdate integrates a private position, and Update copies it to the
 * transform and turns the sprite to face the motion.
 */
using UnityEngine;

public class ProjectilePatternStraight : ProjectileBase
{
    private Vector3 facing;
    private Vector3 fixedPosition;

    protected override void Start()
    {
        base.Start();
        facing = direction;
        fixedPosition = transform.position;
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        var dt = Time.fixedDeltaTime;
        speed += acceleration * dt;

        // direction is not normalized here, so its length scales the speed.
        var movementVelocity = direction * (float)speed;

        var localFacing = facing.normalized;
        // This is facing rotated 90 degrees counter-clockwise in the XY plane; for example, facing
        // (1,0,0) gives (0,1,0).
        var localRight = new Vector3(-localFacing.y, localFacing.x, 0f);
        var localForward = Vector3.forward;

        var windVel = relativeWindSpeed.x * localFacing +
                      relativeWindSpeed.y * localRight +
                      relativeWindSpeed.z * localForward;

        var windAccel = relativeWindAcceleration.x * localFacing +
                        relativeWindAcceleration.y * localRight +
                        relativeWindAcceleration.z * localForward;

        // Wind acceleration builds up in velocity and is never reset, so the drift keeps growing
        // over time.
        velocity += (absoluteWindAcceleration + windAccel) * dt;

        var totalVelocity = movementVelocity + absoluteWindSpeed + windVel + velocity;

        // Position uses a simple Euler step. Facing is then updated only when the squared speed
        // exceeds 0.001, so a stalled projectile keeps its last heading.
        fixedPosition += totalVelocity * dt;

        // --- Update facing direction ---
        if (totalVelocity.sqrMagnitude > 0.001f) facing = totalVelocity.normalized;
    }

    protected override void Update()
    {
        base.Update();
        transform.position = fixedPosition;

        // Apply rotation to face movement direction
        transform.right = facing;
    }
}
