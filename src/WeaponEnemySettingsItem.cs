/*
 * Stats for one enemy weapon type, with recoil limited to 0–0.08 in the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponEnemySettingsItem
{
    public WeaponType type;
    public int damage;
    public float fireRate;
    [Range( 0, 0.08f )] public float recoil;
    public int clipSize;
    public int maxAmmo;
}
