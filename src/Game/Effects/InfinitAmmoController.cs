/*
 * Gives the player's current gun unlimited ammo and zero kick power while the unlimited-ammo
 * booster runs, then restores the saved values on the booster-none event. Activation waits in a
 * coroutine until the current gun is Idle, then saves the ammo and kick power, overrides them and
 * sets _activated. Deactivate stops a pending coroutine and restores only when _activated is set,
 * so an activation that never completed restores nothing.
 */
using UnityEngine;
using System.Collections;

namespace Game.Effects
{
    public class InfinitAmmoController : MonoBehaviour
    {
        private int _lastAmmoCount;
        private float _lastKickPower;
        private bool _activated;

        Coroutine _cor;

        void OnEnable()
        {
            var playerGunHandle = GunHandle.instance;
            // This only logs, and the subscriptions below still go ahead.
            if (playerGunHandle == null)
            {
                Debug.LogError("playerGunHandle not referenced!");
            }
            EventManager.boosterFXUnlimitedAmmo += Activate;
            EventManager.boosterFXNone += Deactivate;
        }

        void OnDisable()
        {
            EventManager.boosterFXUnlimitedAmmo -= Activate;
            EventManager.boosterFXNone -= Deactivate;
        }

        void Activate()
        {
            _cor = StartCoroutine(IEActivate());
        }

        IEnumerator IEActivate()
        {
            var playerGunHandle = GunHandle.instance;
            // The condition is checked again each frame, and the changes below happen only once
            // the current gun reports Idle.
            yield return new WaitWhile(() => playerGunHandle == null || playerGunHandle.CurrentGun.GunState != GunStates.Idle);
            // The originals are read before they are overwritten, so Deactivate can put them back.
            _lastAmmoCount = playerGunHandle.CurrentGun.AmmoIn;
            playerGunHandle.CurrentGun.AmmoIn = 999;
            playerGunHandle.CurrentGun.InfinityAmmo = true;
            _lastKickPower = playerGunHandle.CurrentGun.KickPower;
            playerGunHandle.CurrentGun.KickPower = 0;
            _activated = true;
        }

        void Deactivate()
        {
            var playerGunHandle = GunHandle.instance;
            // A coroutine still waiting for the gun to be idle is stopped, so it changes nothing
            // later.
            if (_cor != null)
            {
                StopCoroutine(_cor);
            }
            // Without this flag, a booster that never took effect would write stale saved values
            // onto the gun.
            if (playerGunHandle != null && _activated)
            {
                playerGunHandle.CurrentGun.AmmoIn = _lastAmmoCount;
                playerGunHandle.CurrentGun.InfinityAmmo = false;
                playerGunHandle.CurrentGun.KickPower = _lastKickPower;
                _activated = false;
            }
        }
    }
}
