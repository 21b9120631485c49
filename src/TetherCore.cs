/*
 * Holds a countdown lifetime and a tweened move for a tether object; unless persistent, it
 * destroys its whole GameObject when the timer runs out.
 */
using DG.Tweening;
using UnityEngine;

public class TetherCore : MonoBehaviour
{
    private float timer;
    [SerializeField] private bool persistent;
    
    [SerializeField] public Vector3 direction;
    void Start()
    {
    }

    void Update()
    {
        // A non-persistent core whose lifetime was never set has a timer of 0, so it is destroyed
        // on its first Update.
        if (persistent == false)
        {
            timer -= Time.deltaTime;

            if(timer <= 0)
            {
                Destroy(gameObject);
            }
        }   
    }

    public void SetLifeTime(float duration)
    {
        timer = duration;
        // Setting a lifetime always clears persistent, even if the prefab had it switched on.
        persistent = false;
    }    

    public void Move(Vector2 direction, float duration)
    {
        transform.DOBlendableLocalMoveBy(direction, duration);
    }
}
