/*
 * Turns touch and mouse-wheel input over the map into drag and zoom calls on every scroller in
 * mapScrollersList. A pointer down on the map marks it as pressed and stores the touch position in
 * viewport space. While one finger is down, the per-frame viewport delta is eased toward zero and
 * passed on. Two fingers give a pinch zoom from the change in finger spacing, and the mouse wheel
 * zooms directly. The _prevZooming flag keeps a pinch from turning into a drag jump when one
 * finger lifts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI.Menu
{
    public class UIMapDrag : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        private Vector3 _startPos;
        private Vector3 _delta;
        private bool _pressed;
        public Camera cam;
        //Zoom
        private bool _prevZooming = false;
        /// <summary>
        /// Finger positions from the previous two-finger frame; they are read only when
        /// _prevZooming shows that such a frame exists.
        /// </summary>
        private Vector2[] _prevZoomPositions;
        private float _zoomSpeed = 1;

        public List<MapScrollerBase> mapScrollersList;

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        void SetDelta(Vector3 pos)
        {
            _delta = (cam.transform.position - pos) / 60;
        }

        public void OnPointerDown(PointerEventData data)
        {
            OnDown();
        }

        void OnDown()
        {
            _pressed = true;
            _startPos = cam.ScreenToViewportPoint(Input.GetTouch(0).position);
        }

        public void OnPointerUp(PointerEventData data)
        {
            _pressed = false;
        }

        void Update()
        {
            HandleMouseDrag();
            HandleMouseWheel();
        }

        private void HandleMouseDrag()
        {
            if (Input.touchCount == 0)
            {
                _prevZooming = false;
            }
            else if (Input.touchCount == 1)
            {
                if (!_prevZooming)
                {
                    if (_pressed)
                    {
                        _delta = cam.ScreenToViewportPoint(Input.GetTouch(0).position) - _startPos;
                    }

                    // Vector2.Lerp turns the delta into a Vector2, which drops z, then eases it
                    // 2*deltaTime toward zero, about 3 percent per frame at 60 fps.
                    _delta = Vector2.Lerp(_delta, Vector3.zero, 2 * Time.deltaTime);
                    CallDrag();
                }
                else
                {
                    // The first one-finger frame after a pinch only clears the flag and sends no
                    // drag.
                    _prevZooming = false;
                }
                
                // The start point is reset every single-touch frame, so the delta is per frame
                // rather than total drag; only a pointer down on the map presses it.
                _startPos = cam.ScreenToViewportPoint(Input.GetTouch(0).position);
            }
            else if (Input.touchCount == 2)
            {
                Vector2[] newPositions = new[] {Input.GetTouch(0).position, Input.GetTouch(1).position};
                if (!_prevZooming)
                {
                    // The first two-finger frame only stores the positions, since there is no
                    // earlier spacing to compare with.
                    _prevZooming = true;
                }
                else
                {
                    //distance in current frame
                    float currentDistance = Vector2.Distance(newPositions[0], newPositions[1]);
                    // and in prev frame
                    float prevDistance = Vector2.Distance(_prevZoomPositions[0], _prevZoomPositions[1]);

                    // Positive when the fingers move together. A spacing of 300 last frame and 250
                    // now gives 50, which is passed on as 0.5.
                    float offset = prevDistance - currentDistance;

                    CallZoom(offset / 100, _zoomSpeed);
                }

                _prevZoomPositions = newPositions;
            }
        }

        private void HandleMouseWheel()
        {
            if (Input.mouseScrollDelta == Vector2.zero)
            {
                return;
            }

            // The wheel offset is the scroll y times a speed of 1, so one notch up passes 1.
            CallZoom(Input.mouseScrollDelta.y * _zoomSpeed, _zoomSpeed);
        }

        private void CallDrag()
        {
            // Every scroller in the list gets the same values, in list order.
            foreach (MapScrollerBase item in mapScrollersList)
            {
                item.DoDrag(_pressed, _delta);
            }
        }

        private void CallZoom(float offset, float speed)
        {
            foreach (MapScrollerBase item in mapScrollersList)
            {
                item.Zoom(offset, speed);
            }
        }
    }
}
