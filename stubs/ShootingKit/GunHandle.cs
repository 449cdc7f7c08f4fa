// Stands in for the third-party sniper-shooting kit's weapon holder.
using UnityEngine;

/// <summary>
/// Holds the player's guns (its children) with the equipped weapon's gun current, and obeys the
/// show, hide, reload and switch gun events.
/// </summary>
public class GunHandle : MonoBehaviour
{
    public static GunHandle instance;

    /// <summary>
    /// The camera the player aims with: bullets leave along it and zoom narrows it.
    /// </summary>
    public Camera aimCamera;

    public Gun CurrentGun { get; private set; }

    private Gun[] _guns;
    private float _defaultFieldOfView;

    private void Awake()
    {
        instance = this;
        _defaultFieldOfView = aimCamera.fieldOfView;
        _guns = GetComponentsInChildren<Gun>(true);
        foreach (var gun in _guns)
        {
            gun.gameObject.SetActive(false);
        }
        SwitchGun(AppData.GetEquippedWeapon());
    }

    private void OnEnable()
    {
        Game.EventManager.showGun += ShowGun;
        Game.EventManager.hideGun += HideGun;
        Game.EventManager.reloadGun += ReloadGun;
        Game.EventManager.switchGun += SwitchGun;
    }

    private void OnDisable()
    {
        Game.EventManager.showGun -= ShowGun;
        Game.EventManager.hideGun -= HideGun;
        Game.EventManager.reloadGun -= ReloadGun;
        Game.EventManager.switchGun -= SwitchGun;
    }

    private void ShowGun()
    {
        CurrentGun.Show();
    }

    private void HideGun()
    {
        CurrentGun.Hide();
    }

    private void ReloadGun()
    {
        CurrentGun.Reload();
    }

    /// <summary>
    /// Makes the gun of that weapon current (the first gun if none matches), hidden until shown.
    /// </summary>
    private void SwitchGun(WeaponType type)
    {
        if (CurrentGun != null)
        {
            CurrentGun.Hide();
        }
        CurrentGun = _guns[0];
        foreach (var gun in _guns)
        {
            if (gun.type == type)
            {
                CurrentGun = gun;
            }
        }
    }

    /// <summary>
    /// Divides the aim camera's starting field of view by magnification.
    /// </summary>
    public void SetFieldOfViewScale(float magnification)
    {
        aimCamera.fieldOfView = _defaultFieldOfView / magnification;
    }
}
