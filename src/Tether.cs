/*
 * A MonoBehaviour whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class Tether : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
