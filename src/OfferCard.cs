/*
 * Asset describing a rewarded offer: the scenes it may appear in and the gold or booster rewards
 * it can grant. Scene load counts are kept in PlayerPrefs per scene type. CanShowOffer checks the
 * count against a first-launch roadmap, then against a repeat interval. GetRandomReward puts the
 * gold and booster lists into one indexed pool and draws an entry. It stores the drawn index under
 * the card's UID, so with two or more entries the next draw differs.
 */
using System.Collections.Generic;
using System.Linq;
using UI.Shop.Boosters;
using UnityEngine;

public class OfferCard : ScriptableObject {

    /// <summary>
    /// Prefix of the PlayerPrefs key that remembers the last drawn reward index.
    /// </summary>
    public string UID = string.Empty;
    public OfferType type;

    [Header("________________________")]
    public OfferReward reward;
    public OfferTextItem offerConfirmTitle;
    public List<SceneShowParams> scenesToShow = new List<SceneShowParams>();

    [System.Serializable]
    public class SceneShowParams {
        public SceneType sceneType;
        [Header("FIRST LAUNCH SHOW ROADMAP")]
        public List<int> sceneLoadRoadmapIds = new List<int>();
        [Header("SHOW AT EVERY X LOADS IF ROADMAP COMPLETED")]
        public int x = 1;

        /// <summary>
        /// Depends only on the scene type, so every card listing the same scene type reads and
        /// bumps one shared counter.
        /// </summary>
        private string key {
            get {
                return sceneType.ToString() + "_loadCounter";
            }
        }

        public void AddSceneLoadCounter() {
            PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
        }

        /// <summary>
        /// Up to the highest roadmap id, shows only on listed counts; after it, every x loads. With
        /// ids [1, 3] and x = 2: counts 1 and 3 show, 2 and 4 don't, and 5 shows since (5 - 3) % 2
        /// is 0. With no ids the maximum is 0, so it shows when count % x is 0; an x of 0 makes the
        /// modulo throw.
        /// </summary>
        public bool CanShow() {
            bool result = false;

            int count = PlayerPrefs.GetInt(key, 0);
            int maxRoadmapId = GetMaxRoadmapId();

            if(count <= maxRoadmapId) {
                if(sceneLoadRoadmapIds.Contains(count)) {
                    result = true;
                }
            }else if((count - maxRoadmapId) % x == 0) {
                result = true;
            }

            return result;
        }

        private int GetMaxRoadmapId() {
            // DefaultIfEmpty turns an empty list into a single 0 so Max doesn't throw.
            return sceneLoadRoadmapIds.DefaultIfEmpty().Max();
        }
    }

    [System.Serializable]
    public class OfferTextItem {
        public string EN = string.Empty;
        public string RU = string.Empty;
        public string CN = string.Empty;
        public string FR = string.Empty;
        public string DE = string.Empty;
        public string IT = string.Empty;
        public string JP = string.Empty;
        public string KO = string.Empty;
        public string PT = string.Empty;
        public string ES = string.Empty;
    }

    [System.Serializable]
    public class OfferReward {
        [Header("[RANDOM GOLD]")]
        public OfferTextItem offerGoldTitle;
        [Header("[RANDOM BOOSTER]")]
        public OfferTextItem offerBoosterTitle;

        public List<GoldReward> gold = new List<GoldReward>();
        public List<BoosterReward> booster = new List<BoosterReward>();

        private string _uid = string.Empty;
        private string previousIdKey {
            get {
                return _uid + "_previousId";
            }
        }

        /// <summary>
        /// Ids follow list order, gold first: two gold and one booster give ids 0 and 1 for gold
        /// and 2 for the booster. With no entries it returns null and still stores 0.
        /// </summary>
        public IReward GetRandomReward(string uid) {
            _uid = uid;

            IReward reward = null;
            Dictionary<int, IReward> rewards = new Dictionary<int, IReward>();

            int id = 0;

            foreach (GoldReward goldReward in gold) {
                rewards.Add(id, goldReward);
                id++;
            }

            foreach (BoosterReward boosterReward in booster) {
                rewards.Add(id, boosterReward);
                id++;
            }

            int randomId = GetRandomId(id);
            reward = id > 0 ? rewards[randomId] : null;
            SaveId(randomId);

            return reward;
        }

        private int GetRandomId(int count) {
            int value = 0;
            int previousId = GetPreviousId();

            // With one entry or none the result is 0 and the previous id is ignored; with more,
            // draws repeat until the id differs from the stored one, e.g. count 3 and previous 1
            // give 0 or 2.
            if (count > 1) {
                do {
                    // The integer overload excludes the upper bound, giving 0 to count - 1.
                    value = Random.Range(0, count);
                } while (value == previousId);
            }

            return value;
        }

        private void SaveId(int value) {
            PlayerPrefs.SetInt(previousIdKey, value);
        }

        private int GetPreviousId() {
            return PlayerPrefs.GetInt(previousIdKey, 0);
        }
    }

    [System.Serializable]
    public class BoosterReward : IReward {
        public const RewardType type = RewardType.Booster;
        public BoosterItem boosterCard;
        public int count;

        public Sprite GetSprite() {
            return boosterCard.image;
        }

        public int GetCount() {
            return count;
        }

        public RewardType GetRewardType() {
            return RewardType.Booster;
        }
    }

    [System.Serializable]
    public class GoldReward : IReward {
        public const RewardType type = RewardType.Gold;
        public Sprite image;
        public int count;

        public Sprite GetSprite() {
            return image;
        }

        public int GetCount() {
            return count;
        }

        public RewardType GetRewardType() {
            return RewardType.Gold;
        }
    }

    public interface IReward {
        Sprite GetSprite();
        int GetCount();
        RewardType GetRewardType();
    }

    public IReward GetRandomReward() {
        return reward.GetRandomReward(UID);
    }

    /// <summary>
    /// Only the first entry matching the scene is counted; a scene not listed leaves all counters
    /// untouched.
    /// </summary>
    public void UpdateSceneLoad(SceneType currentScene) {
        SceneShowParams scene = scenesToShow.FirstOrDefault(x => x.sceneType == currentScene);

        if (scene != null) {
            scene.AddSceneLoadCounter();
        }
    }

    /// <summary>
    /// False when the scene has no entry; otherwise the first matching entry decides.
    /// </summary>
    public bool CanShowOffer(SceneType currentScene) {
        bool result = false;

        SceneShowParams scene = scenesToShow.FirstOrDefault(x => x.sceneType == currentScene);

        if (scene != null) {
            result = scene.CanShow();
        }

        return result;
    }
}
