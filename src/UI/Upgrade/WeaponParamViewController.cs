/*
 * Draws a weapon stat as two fill bars scaled between minValue and maxValue. The current value is
 * shown as text, with the signed upgrade difference beside it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Upgrade {

    public class WeaponParamViewController : MonoBehaviour {
        public Image currentLine;
        public Text currentValue;
        public Image upgradeLine;
        public Text upgradeDifferenceValue;

        [Header("view scale limits")]
        public float minValue;
        public string ending = string.Empty;

        public float maxValue = 100f;

        private void Start() {}

        private void Update() {}

        public void SetParams(float curValue, float upgradeValue) {
            // With min 0 and max 100, a value of 40 fills 0.4.
            currentLine.fillAmount = (curValue - minValue) / (maxValue - minValue);
            currentValue.text = curValue.ToString();
            upgradeLine.fillAmount = (upgradeValue - minValue) / (maxValue - minValue);

            if(curValue == upgradeValue) {
                upgradeDifferenceValue.text = string.Empty;
            } else {
                // Rounded to two places so float noise such as 0.0999999 prints as 0.1; e.g. 40 to
                // 55 shows "+15" plus the ending, and negatives keep their own minus.
                float diff = (float)System.Math.Round(upgradeValue - curValue, 2);
                upgradeDifferenceValue.text = ((diff < 0) ? string.Empty : "+") + diff.ToString() + ending;
            }
        }
    }
}
