/*
 * Moves the button's anchored position by pressedShift while it is pressed and puts it back on
 * release. Init records the rest position and the RectTransform, and both state calls need them,
 * so Init must run first.
 */
using UnityEngine;

namespace UI.Animation
{
    [System.Serializable]
    public class ButtonPosition : IButtonAnim
    {
        public bool enabled;
        public Vector2 pressedShift;

        private Vector2 _defaultAnchoredPosition;
        private RectTransform _rectTransform;

        public ButtonPosition()
        {
            pressedShift = new Vector2(0, 0);
        }
        public void Init(RectTransform rectTransform)
        {
            _rectTransform = rectTransform;
            _defaultAnchoredPosition = _rectTransform.anchoredPosition;
        }
        public void SetPressedState()
        {
            if (!enabled)
                return;
            // The shift is added to the recorded rest position, not the current one, so repeated
            // presses never accumulate.
            _rectTransform.anchoredPosition = _defaultAnchoredPosition + pressedShift;
        }
        public void SetDefaultState()
        {
            if (!enabled)
                return;
            _rectTransform.anchoredPosition = _defaultAnchoredPosition;
        }
    }
}
