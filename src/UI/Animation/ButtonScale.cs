/*
 * Scales the button's x and y by pressedScale while it is pressed and restores the scale recorded
 * at Init on release. The default pressedScale of (1, 1) leaves the size unchanged, so a value
 * must be set to see any effect.
 */
using UnityEngine;

namespace UI.Animation
{
    [System.Serializable]
    public class ButtonScale : IButtonAnim
    {
        public bool enabled;
        public Vector2 pressedScale;

        private Vector3 _defaultScale;
        private RectTransform _rectTransform;

        public ButtonScale()
        {
            pressedScale = new Vector2(1, 1);
        }
        public void Init(RectTransform rectTransform)
        {
            _rectTransform = rectTransform;
            // Recorded only once, so any later change to localScale is overwritten by
            // SetDefaultState.
            _defaultScale = _rectTransform.localScale;
        }
        public void SetPressedState()
        {
            if (!enabled)
                return;
            // Multiplies the rest scale per axis: rest 2 with pressedScale 0.9 gives 1.8; z keeps
            // its rest value.
            _rectTransform.localScale = new Vector3(_defaultScale.x * pressedScale.x, _defaultScale.y * pressedScale.y, _defaultScale.z);
        }
        public void SetDefaultState()
        {
            if (!enabled)
                return;
            _rectTransform.localScale = _defaultScale;
        }
    }
}
