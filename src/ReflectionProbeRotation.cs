/*
 * Fetches the ReflectionProbe component on this GameObject at start.
 */
using UnityEngine;

public class ReflectionProbeRotation : MonoBehaviour
{
    private ReflectionProbe _probe;

    void Start()
    {
        _probe = GetComponent<ReflectionProbe>();
    }

    void Update()
    {

    }
}
