/*
 * Copies the field of view of the camera tagged MainCamera onto this object's camera each frame.
 */
using UnityEngine;

public class CamFovSync : MonoBehaviour
{
    private Camera _cam;
    private Camera _targetCam;

    private void Awake()
    {
        _cam = GetComponent<Camera>();
        _targetCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    private void Update()
    {
        _cam.fieldOfView = _targetCam.fieldOfView;
    }
}
