/*
 * Enemy subclass whose sealed overrides do nothing, so EnemyBase's Start and Update never run.
 */
using UnityEngine;

public class EnemyBossA : EnemyBase
{
    protected sealed override void Start()
    {
    }

    protected sealed override void Update()
    {
    }


}
