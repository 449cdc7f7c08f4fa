using UnityEngine;

namespace UI
{
    /// <summary>
    /// Watches a snapping list and turns each element it snaps to (0-based) into a menu event.
    /// </summary>
    public abstract class ScrollRectEventSender : MonoBehaviour
    {
        public ScrollRectSnap scrollRectSnap;

        private void OnEnable()
        {
            scrollRectSnap.elementSnapped += SendEvent;
        }

        private void OnDisable()
        {
            scrollRectSnap.elementSnapped -= SendEvent;
        }

        public abstract void SendEvent(int index);
    }
}
