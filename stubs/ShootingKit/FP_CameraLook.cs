// Stands in for the third-party sniper-shooting kit's first-person look.
using UnityEngine;

/// <summary>
/// Turns the player with finger drags, scaled by the saved sensitivity: yaw turns the body on
/// foot, or only the camera while the player rides a vehicle; pitch always tilts the camera.
/// </summary>
public class FP_CameraLook : MonoBehaviour
{
    public Transform cameraTransform;
    public float speed = 0.1f;
    public float maxPitch = 80f;
    public bool inVehicle;

    private void Update()
    {
        Vector2 delta = Vector2.zero;
        for (int i = 0; i < Input.touchCount; i++)
        {
            var touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Moved)
            {
                delta += touch.deltaPosition;
            }
        }
        if (delta == Vector2.zero)
            return;

        delta *= speed * AppData.GetSensitivity();
        (inVehicle ? cameraTransform : transform).Rotate(0f, delta.x, 0f, Space.World);

        var angles = cameraTransform.localEulerAngles;
        float pitch = angles.x > 180f ? angles.x - 360f : angles.x;
        angles.x = Mathf.Clamp(pitch - delta.y, -maxPitch, maxPitch);
        cameraTransform.localEulerAngles = angles;
    }
}
