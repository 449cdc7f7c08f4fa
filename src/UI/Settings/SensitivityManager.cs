/*
 * Loads the saved sensitivity into the slider on Awake and saves every value the slider reports
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Settings
{
    public class SensitivityManager : MonoBehaviour
    {
        public Slider slider;
        public float currentSensitivity;

        public void Awake()
        {
            slider.value = AppData.GetSensitivity();
        }

        /// <summary>
        /// Uses the slider passed in by the change event; this parameter hides the field of the
        /// same name.
        /// </summary>
        public void OnSensitivityChanged(Slider slider)
        {
            currentSensitivity = slider.value;
            AppData.SetSensitivity(currentSensitivity);
        }
    }
}
