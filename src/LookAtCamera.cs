/*
 * Rotates this object each frame to face the assigned target.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    public Transform target;

    void Update ()
    {
        transform.LookAt(target);
	}
}
