/*
 * A MonoBehaviour whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class CollectibleBase : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
