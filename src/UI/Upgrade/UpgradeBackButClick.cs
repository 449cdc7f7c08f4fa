/*
 * Raises EventManager's upgrade back button event each time OnClick runs.
 */
using UnityEngine;

namespace UI.Upgrade
{
    public class UpgradeBackButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuUpgradeBackButtonClick();
        }
    }
}
