/*
 * The empty sealed overrides stop the base Start and Update from running and block further
 * overriding.
 */
using UnityEngine;

public class ProjectileGroupSpin : ProjectileGroupBase
{
    protected sealed override void Start()
    {
    }

    protected sealed override void Update()
    {
    }
}
