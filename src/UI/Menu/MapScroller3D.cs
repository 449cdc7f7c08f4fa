/*
 * Pans a 3D map camera by one-finger drag and flies it toward a target transform when asked. Each
 * frame, Update starts either from the camera position or from one step toward the target. It then
 * subtracts the drag delta measured between raycast hits on the map and clamps the result through
 * the camera controller. Last, it fades the delta out or zeroes it, so the map coasts to a stop.
 * Event subscriptions follow enable and disable.
 */
using UnityEngine;

namespace UI.Menu
{
    public class MapScroller3D : MapScrollerBase
    {
        public MapCameraController mapCameraController;
        public LayerMask raycastMask;
        public LayerMask mapMask;

        private Transform _targetTransform;
        private Vector3 _prevHitPoint;
        private Vector3 _targetPos;
        private Vector3 _lastPos;
        private bool _goToTarget;

        private void OnEnable()
        {
            EventManager.menuMapGoToPosition += GoToPosition;
            EventManager.menuMapMissionCardCloseButClick += ResetTarget;
        }

        private void OnDisable()
        {
            EventManager.menuMapGoToPosition -= GoToPosition;
            EventManager.menuMapMissionCardCloseButClick -= ResetTarget;
        }

        void GoToPosition(Transform targetTransform)
        {
            _targetTransform = targetTransform;
            _goToTarget = true;
            mapCameraController.ZoomIn();
        }

        void ResetTarget()
        {
            _goToTarget = false;
            // Reverses the leftover drag delta and shrinks it to a tenth, so (2,0,0) becomes
            // (-0.2,0,0), before the last computed position is restored.
            _delta = -_delta / 10f;
            mapCameraController.SetPosition(_lastPos);
            mapCameraController.ZoomOut();
        }

        Vector3 GetMove()
        {
            _targetPos = _targetTransform.position;
            // The step length is a tenth of the remaining distance, clamped to 0.1..1. For
            // example, 25 units away gives 1, 5 gives 0.5 and 0.5 gives 0.1, so the camera slows
            // as it nears the target.
            return Vector3.MoveTowards(mapCameraController.GetPosition(),
                _targetPos, Mathf.Clamp(Vector3.Distance(mapCameraController.GetPosition(), _targetPos) / 10f, 0.1f, 1f));
        }

        private void Update()
        {
            Vector3 result = _goToTarget ? GetMove() : mapCameraController.GetPosition();
            _lastPos = result;

            //get hit point on press one finger
            if ((Input.touchCount == 1) && !_pressed)
            {
                _pressed = true;
                RaycastHit hit = GetHit();
                _prevHitPoint = hit.point;
            }

            if (Input.touchCount != 1)
            {
                _pressed = false;
            }

            if (_pressed)
            {
                RaycastHit hit = GetHit();
                // _prevHitPoint is not updated here, so the delta is measured from the touch-down
                // point, not from the last frame.
                _delta = hit.point - _prevHitPoint;
            }

            result -= _delta;
            mapCameraController.ClampPosition(result);

            // Reaching the border stops coasting at once. Otherwise the delta shrinks by a
            // Time.deltaTime*3 fraction each frame, about 5 percent at 60 fps.
            _delta = mapCameraController.IntersectBorder() ? Vector3.zero : Vector3.Lerp(_delta, Vector3.zero, Time.deltaTime * 3);
        }

        private RaycastHit GetHit()
        {
            Ray ray = mapCameraController.camera3D.ScreenPointToRay(Input.GetTouch(0).position);
            RaycastHit hit;
            // If nothing is hit within 500 units on the mask, the default RaycastHit is returned,
            // and its point is Vector3.zero.
            Physics.Raycast(ray, out hit, 500f, raycastMask);
            return hit;
        }

        public override void Zoom(float offset, float speed)
        {
            mapCameraController.SetCameraZoom(offset);
        }
    }
}
