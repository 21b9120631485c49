/*
 * Moves right at a fixed speed while bobbing on a sine wave around its spawn height. Each frame
 * that the inherited credit is above 10, it fires a fan projectile group and pays 10.
 */
using UnityEngine;

public class EnemyBasicPatternA : EnemyBase
{
    // Movement Variables
    [SerializeField] private float horizontalSpeed = 5f;
    [SerializeField] private float verticalAmplitude = 20f;

    private float yPin;
    private float lifetime;

    protected sealed override void Start()
    {
        base.Start();
        yPin = transform.position.y;
    }

    protected sealed override void Update()
    {
        base.Update();

        lifetime += Time.deltaTime;
        // Seconds alive feed the sine, giving one up-and-down cycle about every 6.28 s; at 1.57 s
        // the offset is the full verticalAmplitude above yPin, and the two-argument Vector3 puts z
        // at 0.
        double ySin = System.Math.Sin(lifetime);
        Vector3 newPosition = new Vector3(
            transform.position.x + (horizontalSpeed * Time.deltaTime),
            (float)(yPin + (ySin * verticalAmplitude))
            );

        transform.position = newPosition;

        if (credit > 10)
        {
            Shoot();
        }
    }

    private void Shoot()
    {
        Instantiate(GameData.Instance.prefabRegistry.Get("ProjectileGroupFan"), transform.position, Quaternion.identity);
        credit -= 10;
    }
}
