/*
 * Drives the position, scale and color press effects of a UI element from pointer events. Pointer
 * down applies each effect's pressed state, and pointer up restores each effect's default. All
 * three effects are serializable fields set in the inspector, and each stays inactive until its
 * enabled flag is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI.Animation
{
    public class ButtonPressAnimation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        private RectTransform _rectTransform;

        public ButtonPosition position = new ButtonPosition();
        public ButtonScale scale = new ButtonScale();
        public ButtonColor color = new ButtonColor();
        private void Start()
        {
            _rectTransform = GetComponent<RectTransform>();

            position.Init(_rectTransform);
            scale.Init(_rectTransform);
            color.Init(_rectTransform);
        }
        public void OnPointerDown(PointerEventData eventData)
        {
            position.SetPressedState();
            scale.SetPressedState();
            color.SetPressedState();
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            position.SetDefaultState();
            scale.SetDefaultState();
            color.SetDefaultState();
        }
    }
}
