using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One achievement: its type and icon, the targets to reach and the reward paid once.
/// </summary>
public class AchievementCard : ScriptableObject
{
    public AchievementType type;
    public Sprite image;
    public List<Target> targets = new List<Target>();
    public Reward reward = new Reward();

    [System.Serializable]
    public class Target
    {
        public AchievementTargetParam param;
        public int value;
    }

    [System.Serializable]
    public class Reward
    {
        public int gold;
        public int silver;
    }
}
