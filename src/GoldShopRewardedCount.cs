/*
 * Writes the gold reward for a rewarded video into a text once, on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldShopRewardedCount : MonoBehaviour
{
    public Text countText;
    void Start()
    {
        countText.text = AppData.settings.goldShopSettings.rewardedVideoGoldReward.ToString();
    }
}
