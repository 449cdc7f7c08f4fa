// Stands in for the Unity engine: Input (touches and mouse, fed by the host through Engine.SetTouches/SetMouse)
// and the EventSystem's pointer interfaces and event data (sent by Engine.Tap and Engine.Drag).
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { Return = 13, Escape = 27 }

    public static class Input
    {
        internal static Touch[] s_touches = new Touch[0];
        internal static Vector3 s_mousePosition;
        internal static bool s_mouseDown, s_mouseWasDown;

        public static int touchCount => s_touches.Length;
        public static Touch GetTouch(int index) => s_touches[index];
        public static Vector3 mousePosition => s_mousePosition;
        public static Vector2 mouseScrollDelta => Vector2.zero;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_mouseDown && !s_mouseWasDown;
        // The device has no keyboard.
        public static bool GetKeyDown(KeyCode key) => false;

        internal static void EndFrame() { s_mouseWasDown = s_mouseDown; }
        internal static void Reset() { s_touches = new Touch[0]; s_mousePosition = Vector3.zero; s_mouseDown = s_mouseWasDown = false; }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    // The handlers read only a drag's move since the last frame.
    public class PointerEventData
    {
        public Vector2 delta { get; set; }
    }
}
