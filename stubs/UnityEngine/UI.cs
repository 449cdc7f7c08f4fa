// Stands in for the Unity engine: UnityEngine.UI (Graphic, Text, Image, Selectable, Button, Slider, InputField,
// ScrollRect) and Canvas, CanvasGroup. Plain holders of their values; Button answers the pointer events that
// Engine.Tap sends, ScrollRect the drags that Engine.Drag sends.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor { MiddleLeft, MiddleRight }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public bool raycastTarget { get; set; } = true;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string m_text = "";
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public TextAnchor alignment { get; set; }
        public override string ToString() => m_text;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Filled }
        float m_fill = 1;
        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public float fillAmount { get => m_fill; set => m_fill = Mathf.Clamp01(value); }
    }

    // Takes the press of a tap (the host lists it as a tap target).
    public class Selectable : MonoBehaviour, IPointerDownHandler
    {
        public bool interactable { get; set; } = true;

        // Interactable unless switched off here or by a CanvasGroup above it.
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }
        public virtual void OnPointerDown(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable()) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float m_value, m_min, m_max = 1;
        bool m_whole;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get => m_min; set { m_min = value; Set(m_value); } }
        public float maxValue { get => m_max; set { m_max = value; Set(m_value); } }
        public bool wholeNumbers { get => m_whole; set { m_whole = value; Set(m_value); } }
        // Setting value clamps it and fires onValueChanged when it changes.
        public float value { get => m_value; set => Set(value); }
        void Set(float input)
        {
            float v = Mathf.Clamp(input, Math.Min(m_min, m_max), Math.Max(m_min, m_max));
            if (m_whole) v = Mathf.Round(v);
            if (v == m_value) return;
            m_value = v;
            onValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable
    {
        string m_text = "";
        public Text textComponent { get; set; }
        // Setting text (the host types into the field) shows it.
        public string text
        {
            get => m_text;
            set
            {
                m_text = value ?? "";
                if (textComponent != null) textComponent.text = m_text;
            }
        }
    }

    public class ScrollRect : MonoBehaviour, IDragHandler
    {
        public RectTransform content { get; set; }
        public float horizontalNormalizedPosition { get; set; }
        // Nothing scrolls by itself here, so there is no movement to stop.
        public void StopMovement() { }
        // The content follows the finger; its elements stand side by side, each as wide as the view.
        public void OnDrag(PointerEventData eventData) => horizontalNormalizedPosition -=
            eventData.delta.x / (Mathf.Max(content.childCount - 1, 1) * ((RectTransform)transform).rect.width);
    }
}
