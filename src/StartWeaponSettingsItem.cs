/*
 * Pairs a weapon type with the ammo the player starts with.
 */
using System;

[Serializable]
public class StartWeaponSettingsItem
{
    [UnityEngine.Header("Player Weapon")]
    public WeaponType type;
    public int ammo;
}
