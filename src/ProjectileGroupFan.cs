/*
 * Fires a single burst at start, ignoring the inherited settings. It sends six straight
 * projectiles from this position: a slow and a fast one at the object named Player, and the same
 * pair 30 degrees to each side. It then removes only this component, and the empty Update override
 * means the base rotation never runs.
 */
using UnityEngine;

public class ProjectileGroupFan : ProjectileGroupBase
{
    protected sealed override void Start()
    {
        GameObject projectilePrefab = GameData.Instance.prefabRegistry.Get("ProjectileStraight");
        Vector3 spawnPos = transform.position;

        // Needs an active object named exactly Player; if it sits on the spawn point, normalized
        // returns zero and every projectile gets a zero direction.
        Vector3 directionTarget = (GameObject.Find("Player").transform.position - spawnPos).normalized;

        // A positive z rotation turns counter-clockwise, so "left" means left as seen when facing
        // the player.
        Quaternion leftRotation = Quaternion.Euler(0, 0, +30);
        Quaternion rightRotation = Quaternion.Euler(0, 0, -30);

        Vector3 directionLeft = leftRotation * directionTarget;
        Vector3 directionRight = rightRotation * directionTarget;

        ProjectileBase target1 = Instantiate(projectilePrefab, spawnPos, Quaternion.identity).GetComponent<ProjectileBase>();
        ProjectileBase target2 = Instantiate(projectilePrefab, spawnPos, Quaternion.identity).GetComponent<ProjectileBase>();

        target1.SetDirection(directionTarget).SetSpeed(5);
        target2.SetDirection(directionTarget).SetSpeed(7.5);

        ProjectileBase left1 = Instantiate(projectilePrefab, spawnPos, Quaternion.identity).GetComponent <ProjectileBase> ();
        ProjectileBase left2 = Instantiate(projectilePrefab, spawnPos, Quaternion.identity).GetComponent<ProjectileBase>();

        left1.SetDirection(directionLeft).SetSpeed(5);
        left2.SetDirection(directionLeft).SetSpeed(7.5);

        ProjectileBase right1 = Instantiate(projectilePrefab, spawnPos, Quaternion.identity).GetComponent<ProjectileBase>();
        ProjectileBase right2 = Instantiate(projectilePrefab, spawnPos, Quaternion.identity).GetComponent<ProjectileBase>();

        right1.SetDirection(directionRight).SetSpeed(5);
        right2.SetDirection(directionRight).SetSpeed(7.5);

        Destroy(this);
    }

    protected sealed override void Update()
    {
    }
}
