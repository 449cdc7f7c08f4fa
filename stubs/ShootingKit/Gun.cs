// Stands in for the third-party sniper-shooting kit's gun.
using System.Collections;
using UnityEngine;

/// <summary>
/// What the gun is doing; it fires and reloads only from Idle.
/// </summary>
public enum GunStates
{
    Idle,
    Shooting,
    Reloading,
    Hidden
}

/// <summary>
/// One weapon of the player: a clip of AmmoIn bullets, fired along GunHandle's aim camera, a
/// timed reload and zoom steps.
/// </summary>
public class Gun : MonoBehaviour
{
    public WeaponType type;
    public int ClipSize = 5;
    public float Damage = 50f;
    public float HitForce = 100f;
    public float FireDelay = 1f;
    public float ReloadTime = 2f;
    public float KickPower = 2f;
    public bool InfinityAmmo;
    /// <summary>
    /// Index 0 is the unzoomed view.
    /// </summary>
    public float[] ZoomMagnificationsList = { 1f, 2f, 4f, 8f };
    public int IndexZoom;
    public GunStates GunState = GunStates.Hidden;

    private int _ammoIn;
    private bool _zooming;

    /// <summary>
    /// Setting it shows the new count on the clip counter.
    /// </summary>
    public int AmmoIn
    {
        get { return _ammoIn; }
        set
        {
            _ammoIn = value;
            Game.EventManager.SendWeaponClipUpdate(_ammoIn, ClipSize);
        }
    }

    /// <summary>
    /// Narrows the aim camera by the current magnification and shows the scope overlay.
    /// </summary>
    public bool Zooming
    {
        get { return _zooming; }
        set
        {
            _zooming = value;
            GunHandle.instance.SetFieldOfViewScale(_zooming ? ZoomMagnificationsList[IndexZoom] : 1f);
            if (UIScope.instance != null)
            {
                UIScope.instance.GetImage().enabled = _zooming;
            }
        }
    }

    /// <summary>
    /// Fires one bullet; an empty clip reloads instead.
    /// </summary>
    public void Shoot()
    {
        if (GunState != GunStates.Idle)
            return;
        if (AmmoIn <= 0)
        {
            Reload();
            return;
        }

        if (!InfinityAmmo)
        {
            AmmoIn--;
        }
        Game.EventManager.SendPlayerShot();

        var aim = GunHandle.instance.aimCamera.transform;
        var bullet = new GameObject("Bullet").AddComponent<AS_Bullet>();
        bullet.transform.position = aim.position;
        bullet.transform.rotation = aim.rotation;
        bullet.Damage = Damage;
        bullet.HitForce = HitForce;
        bullet.Fire();

        // Recoil lifts the aim.
        aim.Rotate(-KickPower, 0f, 0f);
        StartCoroutine(IEWait(GunStates.Shooting, FireDelay, null));
    }

    public void Reload()
    {
        if (GunState != GunStates.Idle)
            return;
        StartCoroutine(IEWait(GunStates.Reloading, ReloadTime, () => AmmoIn = ClipSize));
    }

    public void Show()
    {
        gameObject.SetActive(true);
        GunState = GunStates.Idle;
        Game.EventManager.SendWeaponClipUpdate(AmmoIn, ClipSize);
    }

    public void Hide()
    {
        GunState = GunStates.Hidden;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Holds state for time seconds, then runs done and returns to Idle unless the gun was hidden
    /// meanwhile.
    /// </summary>
    private IEnumerator IEWait(GunStates state, float time, System.Action done)
    {
        GunState = state;
        yield return new WaitForSeconds(time);
        if (GunState == state)
        {
            if (done != null)
                done();
            GunState = GunStates.Idle;
        }
    }
}
