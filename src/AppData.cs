using System;
using UI.Settings;
using UI.Shop.Weapons;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's saved state over PlayerPrefs (currency, player, stats, weapons, boosters,
/// achievements, options), the balance asset Resources/Settings, and scene loading through the
/// loading scene.
/// </summary>
public static class AppData
{
    /// <summary>
    /// The scene whose AsyncSceneLoader shows the loading screen and then opens the stored target.
    /// </summary>
    public const string LoadingSceneName = "Loading";

    private const string GoldKey = "gold";
    private const string MoneyKey = "money";
    private const string PlayerNameKey = "player_name";
    private const string ExperienceKey = "player_experience";
    private const string SavedLevelKey = "player_saved_level";
    private const string FirstLevelAwardKey = "first_level_award";
    private const string ZombieKillsKey = "total_zombie_kills";
    private const string ShotsKey = "total_shots";
    private const string ShotsOnTargetKey = "total_shots_on_target";
    private const string MissionsCompletedKey = "total_missions_completed";
    private const string LocationKey = "location";
    private const string GameModeKey = "game_mode";
    private const string TutorialCompletedKey = "tutorial_completed";
    private const string EquippedWeaponKey = "equipped_weapon";
    private const string WeaponBoughtKey = "weapon_bought_";
    private const string WeaponUpgradeKey = "weapon_upgrade_";
    private const string WeaponsPurchasesKey = "weapons_purchases";
    private const string BoosterCountKey = "booster_count_";
    private const string BoosterPurchasesKey = "booster_purchases_";
    private const string BoostersTotalPurchasesKey = "boosters_total_purchases";
    private const string AchievementShowedKey = "achievement_showed_";
    private const string SoundKey = "sound_enabled";
    private const string MusicKey = "music_enabled";
    private const string SensitivityKey = "sensitivity";
    private const string QualityKey = "quality_level";
    private const string RightHandKey = "right_hand_controls";
    private const string NoAdsKey = "no_ads";
    private const string RestorePurchasesKey = "purchases_restored";
    private const string AdTimeKey = "last_ad_time";

    private const string TutorialCard = "Missions/Tutorial";
    private const string SurvivalCard = "Missions/Survival";
    private const string WeaponsFolder = "Weapons";

    public static Settings settings = Resources.Load<Settings>("Settings");

    private static MissionCard _currentMissionCard;
    private static SceneType _sceneToLoad = SceneType.Menu;

    static AppData()
    {
        // The splash sends startApp once it has faded out.
        UI.EventManager.startApp += OnStartApp;
    }

    /// <summary>
    /// A finished mission's outcome, built by the mission and shown on the result screen.
    /// </summary>
    public class GameResult
    {
        public bool completed;
        public int place;
        public int experience;
        public int zombieKills;
        public int headshots;
        /// <summary>
        /// Percent.
        /// </summary>
        public int shotAccuracy;
        public int totalMoney;
        public int totalGold;
    }

    private static void AddInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + value);
    }

    private static bool GetFlag(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    private static void SetFlag(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    // Currency: gold, and money (silver). A negative add spends.

    public static int GetGoldCount()
    {
        return PlayerPrefs.GetInt(GoldKey, 0);
    }

    public static void AddGoldCount(int value)
    {
        AddInt(GoldKey, value);
    }

    public static int GetMoneyCount()
    {
        return PlayerPrefs.GetInt(MoneyKey, 0);
    }

    public static void AddMoneyCount(int value)
    {
        AddInt(MoneyKey, value);
    }

    // Player

    public static void SetPlayerName(string name)
    {
        PlayerPrefs.SetString(PlayerNameKey, name);
    }

    public static void AddPlayerExperience(int value)
    {
        AddInt(ExperienceKey, value);
    }

    /// <summary>
    /// Level from the total XP: the last levelProgress entry whose experience (total XP to reach
    /// it) is reached. currentXP is the XP gained within that level and xpToLevelUp the XP from it
    /// to the next; at the last level both are the XP gained past it.
    /// </summary>
    public static int GetCurrentPlayerLevel(out int currentXP, out int xpToLevelUp)
    {
        int xp = PlayerPrefs.GetInt(ExperienceKey, 0);
        var progress = settings.playerSettings.levelProgress;
        int i = 0;

        while (i + 1 < progress.Count && xp >= progress[i + 1].experience)
        {
            i++;
        }

        currentXP = xp - progress[i].experience;
        xpToLevelUp = i + 1 < progress.Count ? progress[i + 1].experience - progress[i].experience : currentXP;

        return progress[i].level;
    }

    private static int GetLevel()
    {
        int currentXP;
        int xpToLevelUp;
        return GetCurrentPlayerLevel(out currentXP, out xpToLevelUp);
    }

    /// <summary>
    /// The level the player was last shown; a higher current level brings the new-level popup.
    /// </summary>
    public static int GetSavedPlayerLevel()
    {
        return PlayerPrefs.GetInt(SavedLevelKey, 1);
    }

    public static void SetSavedPlayerLevel(int level)
    {
        PlayerPrefs.SetInt(SavedLevelKey, level);
    }

    /// <summary>
    /// True until the first level's award has been given.
    /// </summary>
    public static bool IsFirstPlayerLevelAward()
    {
        return !GetFlag(FirstLevelAwardKey, false);
    }

    public static void SetFirstPlayerLevelAward()
    {
        SetFlag(FirstLevelAwardKey, true);
    }

    // Stats, written by the mission

    public static int GetTotalZombieKillsCount()
    {
        return PlayerPrefs.GetInt(ZombieKillsKey, 0);
    }

    public static void AddTotalZombieKillsCount(int value)
    {
        AddInt(ZombieKillsKey, value);
    }

    public static int GetTotalShotsCount()
    {
        return PlayerPrefs.GetInt(ShotsKey, 0);
    }

    public static void AddTotalShotsCount(int value)
    {
        AddInt(ShotsKey, value);
    }

    public static void AddTotalShotsOnTargetCount(int value)
    {
        AddInt(ShotsOnTargetKey, value);
    }

    /// <summary>
    /// Shots on target of all shots, in percent; 0 before the first shot.
    /// </summary>
    public static int GetPlayerShotAccuracyInPercent()
    {
        int shots = GetTotalShotsCount();
        return shots > 0 ? PlayerPrefs.GetInt(ShotsOnTargetKey, 0) * 100 / shots : 0;
    }

    public static int GetTotalMissionsCompleted()
    {
        return PlayerPrefs.GetInt(MissionsCompletedKey, 0);
    }

    public static void AddTotalMissionsCompleted()
    {
        AddInt(MissionsCompletedKey, 1);
    }

    // Unlocks by player level

    private static Settings.GamemodeSettings GetGameModeSettings(GameModeType type)
    {
        switch (type)
        {
            case GameModeType.Survival:
                return settings.survivalSettings;
            case GameModeType.Story:
                return settings.storySettings;
            default:
                return settings.missionSettings;
        }
    }

    public static bool IsGameModeUnlocked(GameModeType type)
    {
        int needLevel;
        return IsGameModeUnlocked(type, out needLevel);
    }

    public static bool IsGameModeUnlocked(GameModeType type, out int needLevel)
    {
        needLevel = GetGameModeSettings(type).needLevelToUnlock;
        return GetLevel() >= needLevel;
    }

    public static bool IsLocationUnlocked(LocationType type)
    {
        int needLevel;
        return IsLocationUnlocked(type, out needLevel);
    }

    /// <summary>
    /// A location missing from the settings is open from the start.
    /// </summary>
    public static bool IsLocationUnlocked(LocationType type, out int needLevel)
    {
        var location = settings.locationSettings.Find(l => l.type == type);
        needLevel = location != null ? location.needLevelToUnlock : 0;
        return GetLevel() >= needLevel;
    }

    // Selection

    /// <summary>
    /// The card chosen on the map or for survival; a scene opened without one plays the tutorial
    /// card in the tutorial and the survival card elsewhere.
    /// </summary>
    public static MissionCard GetCurrentMissionCard()
    {
        return _currentMissionCard != null
            ? _currentMissionCard
            : Resources.Load<MissionCard>(GetActiveSceneType() == SceneType.Tutorial ? TutorialCard : SurvivalCard);
    }

    public static void SetCurrentMissionCard(MissionCard card)
    {
        _currentMissionCard = card;
    }

    public static LocationType GetLocation()
    {
        return (LocationType)PlayerPrefs.GetInt(LocationKey, (int)LocationType.Location1);
    }

    public static void SetLocation(LocationType location)
    {
        PlayerPrefs.SetInt(LocationKey, (int)location);
    }

    public static void SetGameMode(GameModeType gameMode)
    {
        PlayerPrefs.SetInt(GameModeKey, (int)gameMode);
    }

    /// <summary>
    /// NPC settings come from the chosen game mode's lists.
    /// </summary>
    public static Settings.ZombieSettings GetZombieSettings(ZombieType type)
    {
        return GetGameModeSettings((GameModeType)PlayerPrefs.GetInt(GameModeKey, 0)).zombieSettings.Find(z => z.type == type);
    }

    public static Settings.CivilianSettings GetCivilianSettings(CivilianType type)
    {
        return GetGameModeSettings((GameModeType)PlayerPrefs.GetInt(GameModeKey, 0)).civilianSettings.Find(c => c.type == type);
    }

    // Scenes

    /// <summary>
    /// Stores the target and opens the loading scene, which loads it; the menu and the tutorial
    /// open as soon as they are loaded.
    /// </summary>
    public static void LoadSceneAsync(SceneType scene)
    {
        _sceneToLoad = scene;
        SceneManager.LoadScene(LoadingSceneName);
    }

    /// <summary>
    /// The same for a location: the loading screen shows the mission objectives and waits for the
    /// proceed tap, whose bullet cut-scene opens the scene.
    /// </summary>
    public static void LoadSceneAsyncBullet(SceneType scene)
    {
        LoadSceneAsync(scene);
    }

    public static SceneType GetSceneToLoad()
    {
        return _sceneToLoad;
    }

    public static string GetSceneNameToLoad()
    {
        return _sceneToLoad.ToString();
    }

    /// <summary>
    /// The open scene; the splash and the loading scene count as the scene being opened.
    /// </summary>
    public static SceneType GetActiveSceneType()
    {
        SceneType type;
        return Enum.TryParse(SceneManager.GetActiveScene().name, out type) ? type : _sceneToLoad;
    }

    public static SceneType GetCurrentSceneType()
    {
        return GetActiveSceneType();
    }

    private static async void OnStartApp()
    {
        // Startup waits for the DLC list: the DLC object outlives the splash once its manager is initialized.
        while (!GrandSniperZombieShow.DLCManagerSingleton.Instanse.Initialized)
            await System.Threading.Tasks.Task.Yield();
        LoadSceneAsync(IsTutorialCompleted() ? SceneType.Menu : SceneType.Tutorial);
    }

    // Tutorial and first run

    public static bool IsTutorialCompleted()
    {
        return GetFlag(TutorialCompletedKey, false);
    }

    public static void SetTutorialCompleted()
    {
        SetFlag(TutorialCompletedKey, true);
    }

    /// <summary>
    /// True while the scripted start missions are not all completed.
    /// </summary>
    public static bool IsOnStartScenario()
    {
        return GetTotalMissionsCompleted() < settings.missionSettings.gameStartScenario.startMissions.Count;
    }

    /// <summary>
    /// First-run values: start gold and silver, and the start weapon owned and equipped.
    /// </summary>
    public static void SetApplicationDefaultValues()
    {
        var player = settings.playerSettings;
        PlayerPrefs.SetInt(GoldKey, player.startGoldCount);
        PlayerPrefs.SetInt(MoneyKey, player.startMoneyCount);
        SetWeaponBought(player.startWeapon);
        SetWeaponEquipped(player.startWeapon);
    }

    // Weapons

    public static WeaponType GetEquippedWeapon()
    {
        return (WeaponType)GetEquippedWeaponId();
    }

    public static int GetEquippedWeaponId()
    {
        return PlayerPrefs.GetInt(EquippedWeaponKey, (int)settings.playerSettings.startWeapon);
    }

    /// <summary>
    /// The weapon's card from Resources/Weapons, or null.
    /// </summary>
    public static WeaponItem GetWeaponParams(WeaponType type)
    {
        return Array.Find(Resources.LoadAll<WeaponItem>(WeaponsFolder), w => w.type == type);
    }

    public static void SetWeaponBought(WeaponType type)
    {
        SetFlag(WeaponBoughtKey + type, true);
    }

    public static bool IsWeaponBought(WeaponType type)
    {
        return GetFlag(WeaponBoughtKey + type, false);
    }

    public static void SetWeaponEquipped(WeaponType type)
    {
        PlayerPrefs.SetInt(EquippedWeaponKey, (int)type);
    }

    public static bool IsWeaponEquipped(WeaponType type)
    {
        return GetEquippedWeapon() == type;
    }

    public static void AddWeaponsPurchasesCount()
    {
        AddInt(WeaponsPurchasesKey, 1);
    }

    public static int GetWeaponsPurchasesCount()
    {
        return PlayerPrefs.GetInt(WeaponsPurchasesKey, 0);
    }

    public static void AddWeaponUpgradeLevel(WeaponType type, UpgradeType part)
    {
        AddInt(WeaponUpgradeKey + type + "_" + part, 1);
    }

    public static int GetWeaponUpgradeLevel(WeaponType type, UpgradeType part)
    {
        return PlayerPrefs.GetInt(WeaponUpgradeKey + type + "_" + part, 0);
    }

    // Boosters

    public static int GetBoosterCount(BoosterType type)
    {
        return PlayerPrefs.GetInt(BoosterCountKey + type, 0);
    }

    public static void AddBoosterCount(BoosterType type, int count)
    {
        AddInt(BoosterCountKey + type, count);
    }

    public static void AddBoosterPurchasesCount(BoosterType type)
    {
        AddInt(BoosterPurchasesKey + type, 1);
    }

    public static int GetBoosterPurchasesCount(BoosterType type)
    {
        return PlayerPrefs.GetInt(BoosterPurchasesKey + type, 0);
    }

    public static void AddBoostersTotalPurchasesCount()
    {
        AddInt(BoostersTotalPurchasesKey, 1);
    }

    public static int GetBoostersTotalPurchasesCount()
    {
        return PlayerPrefs.GetInt(BoostersTotalPurchasesKey, 0);
    }

    // Achievements

    /// <summary>
    /// The stored value an achievement target is measured against.
    /// </summary>
    public static int GetAchievementValue(AchievementType type, AchievementTargetParam param)
    {
        switch (param)
        {
            case AchievementTargetParam.PlayerLevel:
                return GetLevel();
            case AchievementTargetParam.TutorialCompleted:
                return IsTutorialCompleted() ? 1 : 0;
            case AchievementTargetParam.RiflePurchasesCount:
                return GetWeaponsPurchasesCount();
            case AchievementTargetParam.BoosterPurchaseTotalCount:
                return GetBoostersTotalPurchasesCount();
            case AchievementTargetParam.ZombieDetectorBoosterPurchasesCount:
                return GetBoosterPurchasesCount(BoosterType.ZombieDetect);
            case AchievementTargetParam.XRayBoosterPurchasesCount:
                return GetBoosterPurchasesCount(BoosterType.XRay);
            case AchievementTargetParam.RageBoosterPurchasesCount:
                return GetBoosterPurchasesCount(BoosterType.Rage);
            case AchievementTargetParam.DoubleBonusBoosterPurchasesCount:
                return GetBoosterPurchasesCount(BoosterType.DoubleBonus);
            case AchievementTargetParam.UnlimitedAmmoBoosterPurchasesCount:
                return GetBoosterPurchasesCount(BoosterType.UnlimitedAmmo);
        }

        return 0;
    }

    public static bool IsAchievementShowedToUser(AchievementType type)
    {
        return GetFlag(AchievementShowedKey + type, false);
    }

    public static void SetAchievementShowedToUser(AchievementType type)
    {
        SetFlag(AchievementShowedKey + type, true);
    }

    // Options

    public static bool IsSoundEnabled()
    {
        return GetFlag(SoundKey, true);
    }

    public static void EnableSound()
    {
        SetFlag(SoundKey, true);
    }

    public static void DisableSound()
    {
        SetFlag(SoundKey, false);
    }

    public static bool IsMusicEnabled()
    {
        return GetFlag(MusicKey, true);
    }

    public static void EnableMusic()
    {
        SetFlag(MusicKey, true);
    }

    public static void DisableMusic()
    {
        SetFlag(MusicKey, false);
    }

    /// <summary>
    /// Stops the other tracks; MusicManager's once-a-second check then (re)starts the menu track.
    /// </summary>
    public static void PlayMenuMusic()
    {
        var music = MusicManager.instance;

        if (music != null)
        {
            music.isMenu = true;
            for (int i = 1; i < music.audioSources.Length; i++)
            {
                music.audioSources[i].Stop();
            }
        }
    }

    public static float GetSensitivity()
    {
        return PlayerPrefs.GetFloat(SensitivityKey, settings.defaultSensitivity);
    }

    public static void SetSensitivity(float value)
    {
        PlayerPrefs.SetFloat(SensitivityKey, value);
    }

    public static QualityLevel GetQualityLevel()
    {
        return (QualityLevel)PlayerPrefs.GetInt(QualityKey, (int)QualityLevel.Medium);
    }

    /// <summary>
    /// Saves the level and applies it: the QualitySettings index is the enum value.
    /// </summary>
    public static void SetQualityLevel(QualityLevel level)
    {
        PlayerPrefs.SetInt(QualityKey, (int)level);
        QualitySettings.SetQualityLevel((int)level);
    }

    public static bool IsRightHandControls()
    {
        return GetFlag(RightHandKey, true);
    }

    public static void SetLeftHandControls()
    {
        SetFlag(RightHandKey, false);
    }

    public static void SetRightHandControls()
    {
        SetFlag(RightHandKey, true);
    }

    // Ads and purchases

    public static bool HasAds()
    {
        return !GetFlag(NoAdsKey, false);
    }

    public static void SetNoAds()
    {
        SetFlag(NoAdsKey, true);
    }

    public static void SetRestorePurchases()
    {
        SetFlag(RestorePurchasesKey, true);
    }

    public static void SetNowAdTime()
    {
        PlayerPrefs.SetString(AdTimeKey, DateTime.UtcNow.Ticks.ToString());
    }

    /// <summary>
    /// Time since the last rewarded ad; a day when none was watched yet.
    /// </summary>
    public static TimeSpan GetAdTimeDifference()
    {
        string saved = PlayerPrefs.GetString(AdTimeKey, string.Empty);
        return saved.Length == 0 ? TimeSpan.FromDays(1) : DateTime.UtcNow - new DateTime(long.Parse(saved));
    }
}
