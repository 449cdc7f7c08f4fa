/*
 * Base for settings button icons that swap between an enabled and a disabled sprite. Subclasses
 * must supply OnEnable and OnDisable, and the subclasses that hook up events subscribe these
 * setters there.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Settings
{
    public abstract class ButtonImage : MonoBehaviour
    {
        public Image image;
        public Sprite enabledSprite;
        public Sprite disabledSprite;

        protected abstract void OnEnable();
        protected abstract void OnDisable();

        public void SetEnabled()
        {
            // Leaves the current sprite in place when the image or the sprite is not assigned.
            if (image != null && enabledSprite != null)
            {
                image.sprite = enabledSprite;   
            }
        }

        public void SetDisabled()
        {
            if (image != null && disabledSprite != null)
            {
                image.sprite = disabledSprite;   
            }
        }
    }
}
