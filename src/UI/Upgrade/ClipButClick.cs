/*
 * Raises EventManager's clip upgrade button event each time OnClick runs.
 */
using UnityEngine;

namespace UI.Upgrade
{
    public class ClipButClick : ButtonClick
    {
        public override void OnClick()
        {
            EventManager.SendMenuUpgradeClipButtonClick();
        }
    }
}
