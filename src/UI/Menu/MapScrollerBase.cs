/*
 * Base for the map scrollers that UIMapDrag drives: it holds the shared drag delta and pressed
 * flag, and both hooks do nothing unless a subclass overrides them.
 */
using UnityEngine;

namespace UI.Menu
{
    public abstract class MapScrollerBase : MonoBehaviour
    {
        protected Vector3 _delta;
        protected bool _pressed;
        
        public virtual void DoDrag(bool pressed, Vector3 delta)
        {
        }

        public virtual void Zoom(float offset, float speed)
        {
        }
    }
}
