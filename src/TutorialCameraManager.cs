using UnityEngine;

/// <summary>
/// Switches the tutorial between its cut-scene camera and the player's cameras.
/// </summary>
public class TutorialCameraManager : MonoBehaviour
{
    public Camera cutsceneCamera;
    public Camera[] playerCameras;

    public void SetCutsceneCamera()
    {
        SetCameras(true);
    }

    public void SetPlayerCamera()
    {
        SetCameras(false);
    }

    private void SetCameras(bool cutscene)
    {
        cutsceneCamera.enabled = cutscene;
        foreach (var cam in playerCameras)
        {
            cam.enabled = !cutscene;
        }
    }
}
