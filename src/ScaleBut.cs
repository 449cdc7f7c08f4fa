/*
 * Shrinks its transform to 95% scale while pressed and restores full scale on release.
 */
using UnityEngine;

public class ScaleBut : MonoBehaviour
{
    private Transform tr;

    // Use this for initialization
    private void Start()
    {
        // Caches the transform so the press handler does not fetch it each time.
        tr = transform;
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            tr.localScale = Vector3.one * 0.95f;
        }
        else
        {
            tr.localScale = Vector3.one;
        }
    }
}
