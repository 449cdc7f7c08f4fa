/*
 * Applies and stores the graphics quality choice and tells the three quality button icons which
 * one to show as enabled. Start restores the saved level through the same setters the buttons use.
 * Each setter writes its level to AppData, sends the enable event for its own button and sends
 * disable events for the other two.
 */
using UnityEngine;

namespace UI.Settings
{
    public class GraphicsQualityManager : MonoBehaviour
    {
        private void Start()
        {
            var level = AppData.GetQualityLevel();
            // A saved level other than Low, Medium or High matches no case, so no event is sent
            // and the buttons keep their sprites.
            switch (level)
            {
                case QualityLevel.Low:
                    SetLowQuality();
                    break;
                case QualityLevel.Medium:
                    SetMediumQuality();
                    break;
                case QualityLevel.High:
                    SetHighQuality();
                    break;
            }
        }

        public void SetLowQuality()
        {
            AppData.SetQualityLevel(QualityLevel.Low);
            EventManager.SendMenuSettingsQualityLowButtonEnable();
            EventManager.SendMenuSettingsQualityMidButtonDisable();
            EventManager.SendMenuSettingsQualityHighButtonDisable();
        }

        public void SetMediumQuality()
        {
            AppData.SetQualityLevel(QualityLevel.Medium);
            EventManager.SendMenuSettingsQualityLowButtonDisable();
            EventManager.SendMenuSettingsQualityMidButtonEnable();
            EventManager.SendMenuSettingsQualityHighButtonDisable();
        }

        public void SetHighQuality()
        {
            AppData.SetQualityLevel(QualityLevel.High);
            EventManager.SendMenuSettingsQualityLowButtonDisable();
            EventManager.SendMenuSettingsQualityMidButtonDisable();
            EventManager.SendMenuSettingsQualityHighButtonEnable();
        }
    }
}
