/*
 * Mirrors one camera's enabled state onto a list of canvases, polling each frame and toggling them
 * only when that state changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraCanvasController : MonoBehaviour
{
    public Camera cam;
    public List<Canvas> canvases;

    private bool _prevCameraState;

    void Start()
    {
        // Seeded with the opposite state so the first Update applies the camera's current state.
        _prevCameraState = !cam.enabled;
    }

    void Update()
    {
        if (_prevCameraState != cam.enabled)
        {
            EnableCanvases(cam.enabled);
            _prevCameraState = cam.enabled;
        }
    }

    private void EnableCanvases(bool state)
    {
        foreach (var canvas in canvases)
        {
            canvas.enabled = state;
        }
    }
}
