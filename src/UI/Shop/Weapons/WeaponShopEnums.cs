namespace UI.Shop.Weapons
{
    /// <summary>
    /// Shop browses and buys weapons; Upgrade buys parts for the equipped one.
    /// </summary>
    public enum ShopMode
    {
        Shop,
        Upgrade
    }

    /// <summary>
    /// Where the weapon camera stands. The upgrade states follow UpgradeType's order, one step
    /// behind: BulletUpgrade - 1 is Bullets.
    /// </summary>
    public enum MenuWeaponCameraState
    {
        Rotating,
        BulletUpgrade,
        ForeendUpgrade,
        ClipUpgrade,
        ScopeUpgrade
    }

    /// <summary>
    /// The upgradable parts of a weapon; names are part of the saved upgrade keys.
    /// </summary>
    public enum UpgradeType
    {
        Bullets,
        Foreend,
        Clip,
        Scope
    }
}
