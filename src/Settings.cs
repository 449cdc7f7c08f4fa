/*
 * Holds the game's tunable data as a ScriptableObject asset: input sensitivity, gold shop rewards,
 * player start values and level progression, location unlock levels, and per-mode enemy and
 * civilian stats. Nested serializable classes group the values into sections in the Inspector.
 * Only PlayerSettings has logic, which looks up level-up rewards by level.
 */
using System.Collections.Generic;
using UnityEngine;


public class Settings : ScriptableObject
{
    /// <summary>
    /// Range limits Inspector edits to between 0.1 and 1; values set from code are not clamped.
    /// </summary>
    [Header( "[CONTROLS SETTINGS]" )] [Range( 0.1f, 1 )] public float defaultSensitivity;
    [Header( "[GOLD SHOP]" )] public GoldShopSettings goldShopSettings = new GoldShopSettings();
    [Header( "[PLAYER SETTINGS]" )] public PlayerSettings playerSettings = new PlayerSettings();
    [Header( "[LOCATION SETTINGS]" )] public List<LocationSettings> locationSettings = new List<LocationSettings>();

    [Header( "[MISSIONS MODE]" )] public GamemodeSettings missionSettings = new GamemodeSettings();

    [Header( "[SURVIVAL MODE]" )] public GamemodeSettings survivalSettings = new GamemodeSettings();

    [Header( "[STORY MODE]" )] public GamemodeSettings storySettings = new GamemodeSettings();

    private void OnValidate()
    {
    }


    [System.Serializable]
    public class PlayerSettings
    {
        public int startPlayerHealth;
        public WeaponType startWeapon;
        public int startMoneyCount;
        public int startGoldCount;
        public List<LevelProgressSettings> levelProgress = new List<LevelProgressSettings>();

        /// <summary>
        /// Scans every entry and keeps the last one whose level matches, so duplicates resolve to
        /// the later entry and a level with no entry gives 0. For example, with entries for levels
        /// 2 and 3 rewarding 10 and 20, playerLevel 3 returns 20.
        /// </summary>
        public int GetNewLevelGoldReward( int playerLevel )
        {
            var levelGoldReward = 0;
            foreach ( var progress in levelProgress )
            {
                if ( progress.level == playerLevel )
                {
                    levelGoldReward = progress.goldReward;
                }
            }

            return levelGoldReward;
        }

        /// <summary>
        /// Uses the same last-match lookup as GetNewLevelGoldReward, but reads silverReward.
        /// </summary>
        public int GetNewLevelSilverReward( int playerLevel )
        {
            var levelSilverReward = 0;
            foreach ( var progress in levelProgress )
            {
                if ( progress.level == playerLevel )
                {
                    levelSilverReward = progress.silverReward;
                }
            }

            return levelSilverReward;
        }
    }

    [System.Serializable]
    public class LocationSettings
    {
        public LocationType type;
        public int needLevelToUnlock;
    }

    [System.Serializable]
    public class GoldShopSettings
    {
        public int rewardedVideoHoldSeconds;
        public int rewardedVideoGoldReward;
        /// <summary>
        /// Purchaser.ProcessPurchase reads this list at the index of the bought product, so entry i
        /// must be the gold for the i-th purchase name, and the list needs at least one entry per
        /// product.
        /// </summary>
        public List<int> purchasesGoldRewards = new List<int>();
    }

    [System.Serializable]
    public class GamemodeSettings
    {
        public int needLevelToUnlock;
        public GameStartScenario gameStartScenario;
        public List<ZombieSettings> zombieSettings;

        public List<CivilianSettings> civilianSettings;

        public int moneyForExplosion;
    }

    [System.Serializable]
    public class GameStartScenario
    {
        /// <summary>
        /// Starts at 1 for new scenarios.
        /// </summary>
        public float zombieHealthMultiplier = 1;
        public List<ScenarioItem> startMissions = new List<ScenarioItem>();
    }

    [System.Serializable]
    public class ScenarioItem
    {
        public int missionId;
        public LocationType location;
        public MissionCard mission;
    }

    [System.Serializable]
    public class ZombieSettings
    {
        public ZombieType type;
        public NPCClass npcClass;
        public int health;
        public int damage;
        public int moneyForKill;
        public int moneyForHeadshot;
    }

    [System.Serializable]
    public class CivilianSettings
    {
        public CivilianType type;
        public NPCClass npcClass;
        public int health;
        public int damage;
    }

    [System.Serializable]
    public class LevelProgressSettings
    {
        public int level;
        public int experience;
        public int goldReward;
        public int silverReward;
    }
}
