/*
 * Polls once per unscaled second, and also on its first frame because the timer starts at zero. It
 * shows the lock overlay while the location is locked and hides it once unlocked.
 */
using UnityEngine;

namespace UI.Locationselect
{
    public class LocationLockViewController : MonoBehaviour
    {
        public LocationType locationType;
        public CanvasGroup lockRoot;

        private float _time = 0.0f;
        private float _maxTime = 1f;

        private void Update()
        {
            _time -= Time.unscaledDeltaTime;
            if (_time < 0.0f)
            {
                _time = _maxTime;
                lockRoot.alpha = AppData.IsLocationUnlocked(locationType) ? 0f : 1f;
            }
        }
    }
}
