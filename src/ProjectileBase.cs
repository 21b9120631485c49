/*
 * Base behaviour for projectiles. Start caches the collider of the object tagged PlayArea, and
 * Update destroys the projectile once its position leaves that area. Chained setters configure the
 * motion fields that subclasses read in FixedUpdate, and velocity holds wind-driven speed that
 * subclasses accumulate.
 */
using UnityEngine;

public enum Projectile
{
    ProjectileStraight,
    B,C
}

public class ProjectileBase : MonoBehaviour
{
    [SerializeField] protected double speed = 10;
    [SerializeField] protected double acceleration = 0.0;
    [SerializeField, Tooltip("How much the projectile will experience additional speed in absolute space")]
    protected Vector3 absoluteWindSpeed = new();
    [SerializeField, Tooltip("How much the projectile will experience additional speed in relative space")]
    protected Vector3 relativeWindSpeed = new();
    [SerializeField, Tooltip("How much the projectile will experience additional speed in absolute space")]
    protected Vector3 absoluteWindAcceleration = new();
    [SerializeField, Tooltip("How much the projectile will experience additional speed in relative space")]
    protected Vector3 relativeWindAcceleration = new();

    [SerializeField] protected Vector3 direction = new();

    /// <summary>
    /// Set in Start from the PlayArea-tagged object, which must carry a Collider2D.
    /// IsInsidePlayArea needs it to be set first.
    /// </summary>
    protected Collider2D colPlayArea;

    protected Vector3 velocity; // when talking about wind

    protected virtual void Start()
    {
        colPlayArea = GameObject.FindGameObjectWithTag("PlayArea").GetComponent<Collider2D>();
    }

    protected virtual void Update()
    {
        // This is checked every frame, so a projectile is removed at most one frame after it
        // crosses the boundary.
        if (!IsInsidePlayArea()) Destroy(gameObject);
    }

    /// <summary>
    /// Empty here, but overriding subclasses still call it.
    /// </summary>
    protected virtual void FixedUpdate()
    {
    }

    public bool IsInsidePlayArea()
    {
        var bounds = colPlayArea.bounds;
        var pos = transform.position;

        // The test is inclusive and uses only x and y. The z value is ignored, and a point exactly
        // on an edge still counts as inside.
        return pos.x >= bounds.min.x && pos.x <= bounds.max.x &&
               pos.y >= bounds.min.y && pos.y <= bounds.max.y;
    }

    /// <summary>
    /// Each setter returns this, so calls can be chained, for example SetDirection(d).SetSpeed(s).
    /// </summary>
    public ProjectileBase SetSpeed(double newSpeed)
    {
        speed = newSpeed;
        return this;
    }

    public ProjectileBase SetAcceleration(double newAcceleration)
    {
        acceleration = newAcceleration;
        return this;
    }

    public ProjectileBase SetDirection(Vector3 newDirection)
    {
        direction = newDirection;
        return this;
    }

    public ProjectileBase SetRelativeWindSpeed(Vector3 newRelativeWindSpeed)
    {
        relativeWindSpeed = newRelativeWindSpeed;
        return this;
    }

    public ProjectileBase SetAbsoluteWindSpeed(Vector3 newAbsoluteWindSpeed)
    {
        absoluteWindSpeed = newAbsoluteWindSpeed;
        return this;
    }

    public ProjectileBase SetRelativeWindAcceleration(Vector3 newRelativeWindAcceleration)
    {
        relativeWindAcceleration = newRelativeWindAcceleration;
        return this;
    }

    public ProjectileBase SetAbsoluteWindAcceleration(Vector3 newAbsoluteWindAcceleration)
    {
        absoluteWindAcceleration = newAbsoluteWindAcceleration;
        return this;
    }
}
