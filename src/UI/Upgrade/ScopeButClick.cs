/*
 * Raises EventManager's scope upgrade button event each time OnClick runs.
 */
using UnityEngine;

namespace UI.Upgrade
{
    public class ScopeButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuUpgradeScopeButtonClick();
        }
    }
}
