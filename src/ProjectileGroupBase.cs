/*
 * Base projectile emitter that holds the pattern settings its subclasses read. Start looks up the
 * prefab in the registry by the name of the enum member. Update turns shootDirection by
 * spawnRotationalSpeed degrees per second. Fire spawns one projectile at this position and keeps
 * it in lastProjectileShot so subclasses can configure it.
 */
using UnityEngine;

public class ProjectileGroupBase : MonoBehaviour
{
    // Game Data
    [SerializeField] public Projectile projectileEnum;

    // Wind Data        
    [SerializeField][Tooltip("How much the projectile will experience additional speed in absolute space")] public Vector2 absoluteWindSpeed;

    [SerializeField][Tooltip("How much the projectile will experience additional speed in relative space")] public Vector2 relativeWindSpeed;

    [SerializeField][Tooltip("")] public Vector2 absoluteWindAcceleration;

    [SerializeField][Tooltip("")] public Vector2 relativeWindAcceleration;

    [SerializeField] public double spawnRotationalSpeed = 0;

    // General Pattern Data
    [SerializeField] public int count = 5;
    [SerializeField][Tooltip("Firing rate, defined as firing rate per seconds, e.g. 2 means 2 projectile fired per seconds")] public double fireRPS = 5;

    [SerializeField] public Vector3 shootDirection = Vector3.left;
    [SerializeField] public double speed = 10;
    [SerializeField][Tooltip("You can use negative value to decelerate and 0 for flat velocity")] public double accelerationFactor = 1;

    // Private Variables
    protected double timer = 0;
    protected double timeToShot;

    protected int projectileShot = 0;

    protected GameObject projectile;

    protected ProjectileBase lastProjectileShot;

    protected virtual void Start()
    {
        // The enum member's name must match a key in the prefab registry.
        string projName = System.Enum.GetName(typeof(Projectile), projectileEnum);
        projectile = GameData.Instance.prefabRegistry.Get(projName);
    }

    protected virtual void Update()
    {
        float angle = (float)(spawnRotationalSpeed * Mathf.Deg2Rad * Time.deltaTime);
        float sin = Mathf.Sin(angle);
        float cos = System.MathF.Cos(angle);

        // This is a standard 2D rotation. At 90 degrees per second and 0.02 s frames, left (-1,0)
        // turns 1.8 degrees counter-clockwise to about (-0.9995,-0.0314); z is reset to 0.
        shootDirection = new Vector2(shootDirection.x * cos - shootDirection.y * sin, shootDirection.x * sin + shootDirection.y * cos);
    }

    protected virtual void Fire()
    {
        Vector3 bulletSpawnPosition = transform.position;
        GameObject firedProjectile = Instantiate(projectile, bulletSpawnPosition, Quaternion.identity);
        ProjectileBase firedProjectileBase = firedProjectile.GetComponent<ProjectileBase>();
        lastProjectileShot = firedProjectileBase;
    }
}
