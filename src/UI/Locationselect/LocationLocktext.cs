/*
 * Shows the level needed to unlock the linked location, taken from the unlock check's out
 * parameter; the check's boolean result is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Locationselect
{
    public class LocationLocktext : BaseText
    {
        public LocationLockViewController locationLock;

        protected override void SetText()
        {
            int needLevel = 0;
            AppData.IsLocationUnlocked(locationLock.locationType, out needLevel);
            _text.text = AppUtilities.AddValueToString(Words.level_required, needLevel);
        }
    }
}
