/// <summary>
/// Mission parameters: what a mission card counts as its goal and as its reward tiers.
/// </summary>
public enum ParameterType
{
    None,
    TimeSeconds,
    ShotsCount,
    ZombieKill,
    CivilianKill,
    ShotAccuracyPercent
}

public enum TimerType
{
    CountUp,
    CountDown
}

/// <summary>
/// Values are the 0-based order of the game-mode scroll list, which sends the raw index.
/// </summary>
public enum GameModeType
{
    Missions = 0,
    Survival = 1,
    Story = 2
}

/// <summary>
/// Location1 is 1: the location list sends its index + 1, so 0 means no location.
/// </summary>
public enum LocationType
{
    None = 0,
    Location1 = 1,
    Location2 = 2,
    Location3 = 3,
    Location4 = 4,
    Location5 = 5
}

/// <summary>
/// Names are the scene names and part of saved keys, so they must not change.
/// </summary>
public enum SceneType
{
    Menu,
    Tutorial,
    Location1,
    Location2,
    Location3,
    Location4,
    Location5
}

public enum MissionType
{
    Tutorial,
    SurvivalMode,
    AreaCleaning,
    MaximumKillsInXTime,
    XKillsInMinimumTime
}

public enum BoosterType
{
    None,
    ZombieDetect,
    DoubleBonus,
    XRay,
    Rage,
    UnlimitedAmmo
}

/// <summary>
/// Values must stay contiguous from 0: the dashboard makes one tile per name and gives tile i the
/// card whose type is i.
/// </summary>
public enum AchievementType
{
    WellTrained,
    Experienced,
    Veteran,
    Gunsmith,
    Shopaholic,
    ZombieHunter,
    XRayVision,
    Berserker,
    DoubleTrouble,
    EndlessFire
}

public enum AchievementTargetParam
{
    PlayerLevel,
    TutorialCompleted,
    RiflePurchasesCount,
    BoosterPurchaseTotalCount,
    ZombieDetectorBoosterPurchasesCount,
    XRayBoosterPurchasesCount,
    RageBoosterPurchasesCount,
    DoubleBonusBoosterPurchasesCount,
    UnlimitedAmmoBoosterPurchasesCount
}

public enum OfferType
{
    MenuGift,
    MissionGift
}

public enum RewardType
{
    Gold,
    Booster
}

/// <summary>
/// The equipped weapon is saved as this int.
/// </summary>
public enum WeaponType
{
    MSR,
    SVD,
    M200
}

/// <summary>
/// Values are the NPC's BasicAI.id.
/// </summary>
public enum ZombieType
{
    Zombie1,
    Zombie2,
    Zombie3
}

/// <summary>
/// Values are the NPC's BasicAI.id.
/// </summary>
public enum CivilianType
{
    Civilian1,
    Civilian2
}

public enum NPCClass
{
    Light,
    Medium,
    Heavy
}

/// <summary>
/// Clear is 0, the default of a serialized state, so the menu's first SetState(MainMenu) is not
/// skipped.
/// </summary>
public enum UIState
{
    Clear,
    MainMenu,
    WeaponsShop,
    GoldShop,
    BoostersShop,
    Settings,
    GameMode,
    LocationSelect,
    MapSelect,
    AchievementsDashboard
}

/// <summary>
/// Global, so it wins over UnityEngine.QualityLevel; the value is the QualitySettings index.
/// </summary>
public enum QualityLevel
{
    Low,
    Medium,
    High
}

public enum HintType
{
    Aiming,
    Reloading,
    Shooting,
    Zooming
}

public enum AnimDirection
{
    Horizontal,
    Vertical
}

/// <summary>
/// Standart is 0, so a purchaser left at its default uses the standard store ids.
/// </summary>
public enum MarketType
{
    Standart,
    China
}
