/*
 * Base enemy that resets hit points at start and finds the play-area collider by tag. Each frame
 * it destroys itself once its position leaves that collider's bounds, and it gains credit at a set
 * rate for subclasses to spend.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour
{
    [SerializeField] protected float baseHp;
    [SerializeField] protected float currentHp;
    [SerializeField] protected float credit;
    [SerializeField] protected float creditRegenRate;

    protected Collider2D colPlayArea;

    protected virtual void Start()
    {
        currentHp = baseHp;
        // Needs an object tagged PlayArea that has a Collider2D, or Start throws.
        colPlayArea = GameObject.FindGameObjectWithTag("PlayArea").GetComponent<Collider2D>();
    }

    protected virtual void Update()
    {
        if (!IsInsidePlayArea())
        {
            Destroy(gameObject);
        }

        credit += creditRegenRate * Time.deltaTime;
    }

    public bool IsInsidePlayArea()
    {
        return colPlayArea.bounds.Contains(transform.position);
    }
}
