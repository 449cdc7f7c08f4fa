/*
 * Tints an Image, or failing that a Text, on the button to pressedColor while it is pressed, and
 * restores the color it had at Init on release. Init must run before either state call. With
 * neither component present, both calls do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Animation
{
    [System.Serializable]
    public class ButtonColor : IButtonAnim
    {
        public bool enabled;
        public Color pressedColor;

        /// <summary>
        /// Если это изображение, то оно имеет цвет,
        /// то если текст, значит это цвет текста.
        /// </summary>
        private Color _defaultColor;
        private MaskableGraphic _graphic;       

        public ButtonColor()
        {
            pressedColor = Color.white;
        }
        public void Init(RectTransform rectTransform)
        {
            // Image is checked first, so an object with both components tints only the Image.
            if (rectTransform.GetComponent<Image>() != null)
                _graphic = rectTransform.GetComponent<Image>();
            else if (rectTransform.GetComponent<Text>() != null)
                _graphic = rectTransform.GetComponent<Text>();
            else
                return;       

            _defaultColor = _graphic.color;
        }
        public void SetPressedState()
        {
            // When disabled or without a graphic, the color is left as it is.
            if (!enabled || _graphic == null)
                return;
            _graphic.color = pressedColor;
        }
        public void SetDefaultState()
        {
            if (!enabled || _graphic == null)
                return;
            _graphic.color = _defaultColor;
        }
    }
}
