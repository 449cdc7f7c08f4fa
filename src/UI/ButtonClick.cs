/*
 * Base for clickable UI elements that routes a pointer click to OnClick and a pointer press to
 * OnPress, both empty unless a subclass overrides them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    public abstract class ButtonClick : MonoBehaviour, IPointerClickHandler, IPointerDownHandler
    {
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            this.OnClick();
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            this.OnPress();
        }

        public virtual void OnClick()
        {

        }

        public virtual void OnPress()
        {

        }
    }   
}
