/*
 * Per-weapon tuning for the player: firing, reload and range stats, ammo capacity, and the costs
 * of the weapon and its ammo.
 */
using System;

[Serializable]
public class WeaponPlayerSettingsItem
{
    public WeaponType type;
    public int damage;
    public float fireRate;
    public float reloadSpeed;
    public float recoil;
    public int force;
    public int maxDistance;
    public int clipSize;
    public int maxAmmo;
    public float autoshotDelay;
    public int cost;
    public int ammoCost;
}
