/*
 * Passes every 2D trigger entry on this object to OnHit subscribers, along with the other
 * collider.
 */
using System;
using UnityEngine;

public class PlayerHitbox : MonoBehaviour
{
    public event Action<Collider2D> OnHit;

    void OnTriggerEnter2D(Collider2D other)
    {
        OnHit?.Invoke(other);
    }

    void Update()
    {
    }
}
