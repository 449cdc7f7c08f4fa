/*
 * On Awake, parents this object to the MainCamera-tagged object with zero local position and
 * rotation, so it follows that camera.
 */
using UnityEngine;

public class RefractionCamTransporter : MonoBehaviour {
    private void Awake()
    {
        var obj = GameObject.FindGameObjectWithTag("MainCamera");
        transform.parent = obj.transform;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
    }
}
