using UnityEngine;

/// <summary>
/// One mission's definition: its type, the goal parameter with its target, and three reward tiers
/// over the rewarded parameter.
/// </summary>
public class MissionCard : ScriptableObject
{
    public MissionType type;
    public ProgressParam progressParam = new ProgressParam();
    public MissionRewards missionRewards = new MissionRewards();

    [System.Serializable]
    public class ProgressParam
    {
        public ParameterType param;
        public float targetValue;
    }

    [System.Serializable]
    public class MissionRewards
    {
        public ParameterType rewardedParam;
        public RewardResult firstResult = new RewardResult();
        public RewardResult secondResult = new RewardResult();
        public RewardResult thirdResult = new RewardResult();
    }

    /// <summary>
    /// A reward tier: the value to reach, and the gold (coin) and silver (money) it pays.
    /// </summary>
    [System.Serializable]
    public class RewardResult
    {
        public float targetValue;
        public int coinAward;
        public int moneyAward;
    }

    public float GetProgressTargetValue()
    {
        return progressParam.targetValue;
    }
}
