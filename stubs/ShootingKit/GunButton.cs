// Stands in for the third-party sniper-shooting kit's on-screen fire and reload buttons.
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A touch on it fires or reloads the current gun.
/// </summary>
public class GunButton : MonoBehaviour, IPointerDownHandler
{
    public enum Action
    {
        Shoot,
        Reload
    }

    public Action action;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (action == Action.Shoot)
        {
            GunHandle.instance.CurrentGun.Shoot();
        }
        else
        {
            GunHandle.instance.CurrentGun.Reload();
        }
    }
}
