/*
 * Raises EventManager's bullets upgrade button event each time OnClick runs.
 */
using UnityEngine;

namespace UI.Upgrade
{
    public class BulletsButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuUpgradeBulletsButtonClick();
        }
    }
}
