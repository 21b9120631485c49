/*
 * A MonoBehaviour, not derived from CollectibleBase, whose Start and Update do nothing.
 */
using UnityEngine;

public class CollectibleExpPackage : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
