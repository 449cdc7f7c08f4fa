/*
 * Raises EventManager's foreend upgrade button event each time OnClick runs.
 */
using UnityEngine;

namespace UI.Upgrade
{
    public class ForeendButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuUpgradeForeendButtonClick();
        }
    }
}
