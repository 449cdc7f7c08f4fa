/*
 * Stops the device screen from sleeping once this component wakes.
 */
using UnityEngine;

public class ScreenNeverSleep : MonoBehaviour
{
    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
