using UnityEngine;

namespace UI.Animation
{
    /// <summary>
    /// One part of a button's press animation, driven by ButtonPressAnimation: Init reads the rest
    /// state, then press and release switch between the pressed and the rest look.
    /// </summary>
    public interface IButtonAnim
    {
        void Init(RectTransform rectTransform);
        void SetPressedState();
        void SetDefaultState();
    }
}
