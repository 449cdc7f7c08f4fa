/*
 * Drives the 3D map camera from one zoom value between 0 and 1. The zoom sets the elevator's
 * target height between minHeight and maxHeight and a z offset for the camera train. Update eases
 * both toward their targets, aims the camera at root using pitch only, and slowly spins root. Two
 * corner transforms bound where root may be moved, and they pull in toward the origin as the zoom
 * rises. ZoomIn jumps to the closest zoom to show a card, and ZoomOut returns to the zoom that was
 * in use before it.
 */
using System;
using UnityEngine;

namespace UI.Menu
{
    public class MapCameraController : MonoBehaviour
    {
        /// <summary>
        /// Pair of corner transforms bounding root's x and z, with their starting positions kept as
        /// the outer limits.
        /// </summary>
        [Serializable]
        public class BorderCorners
        {
            public Transform leftTop;
            public Transform rightBottom;

            private Vector3 _ltPos;
            private Vector3 _rbPos;

            /// <summary>
            /// Corner positions saved at Awake; the live corners shrink toward zero from these as
            /// the camera zooms out.
            /// </summary>
            public Vector3 ltMaxPos { get { return _ltPos; } }
            public Vector3 rbMaxPos { get { return _rbPos; } }


            /// <summary>
            /// Must run before the corners move; a corner left unassigned keeps Vector3.zero as its
            /// saved position.
            /// </summary>
            public void RememberPositions()
            {
                if(leftTop != null)
                {
                    _ltPos = leftTop.position;
                }
                if (rightBottom != null)
                {
                    _rbPos = rightBottom.position;
                }
            }
        }

        public Transform root;
        public Transform elevator;
        public Camera camera3D;
        public Transform cameraTrain;
        public BorderCorners corners;

        public float maxHeight = 230f;
        public float minHeight = 30f;

        /// <summary>
        /// 0 is closest (minHeight, train fully offset) and 1 is farthest (maxHeight, no offset).
        /// </summary>
        private float _zoomPercent = 1f;
        private float _lastZoomPercent = 0f;

        /// <summary>
        /// Train offset at zoom 0; its z part scales with 1 − zoom, while its x part is used only
        /// while a card is shown.
        /// </summary>
        private Vector3 _cameraTrainMaxOffset = new Vector3(7f, 0f, -25f);
        private Vector3 _cameraTrainCurOffset = Vector3.zero;

        private Vector3 _newPosition;
        private float _newElevatorHeight;

        private bool _cardShow = false;

        private bool _intersectBorder = false;

        private void Awake()
        {
            _newPosition = root.position;
            _newElevatorHeight = maxHeight;
            _cameraTrainCurOffset = Vector3.zero;

            corners.RememberPositions();
        }

        public void SetCameraZoom(float offset)
        {
            // A zero step is ignored and leaves _lastZoomPercent unchanged.
            if(offset == 0f)
            {
                return;
            }
            _zoomPercent += offset;
            // Clamped so repeated steps stop at the ends; for example, 0.9 + 0.3 gives 1.
            _zoomPercent = Mathf.Clamp01(_zoomPercent);
            CalculateValues();
            // Remembered after each step so ZoomOut can return here.
            _lastZoomPercent = _zoomPercent;
        }

        public void ZoomIn()
        {
            _cardShow = true;
            // Saves the current zoom before forcing 0 so ZoomOut can restore it; a second ZoomIn
            // before ZoomOut saves 0.
            _lastZoomPercent = _zoomPercent;
            _zoomPercent = 0f;
            CalculateValues();
        }

        public void ZoomOut()
        {
            _cardShow = false;
            _zoomPercent = _lastZoomPercent;
            CalculateValues();
        }

        private void CalculateValues()
        {
            // At zoom 0.5 with the default values, the height is 30 + 200 × 0.5 = 130 and the
            // train offset is (3.5, 0, −12.5), of which Update uses only z.
            _newElevatorHeight = minHeight + (maxHeight - minHeight) * _zoomPercent;
            _cameraTrainCurOffset = _cameraTrainMaxOffset * (1f-_zoomPercent);
        }

        private void Update()
        {
            // Only y eases, at rate 2 × deltaTime, so the height lags behind zoom changes.
            elevator.position = new Vector3(elevator.position.x, Mathf.Lerp(elevator.position.y, _newElevatorHeight, 2f * Time.deltaTime), elevator.position.z);
            // The x target is the full 7 while a card is shown and 0 otherwise, whatever the zoom.
            cameraTrain.transform.localPosition = Vector3.Lerp(cameraTrain.transform.localPosition, new Vector3(_cardShow ? _cameraTrainMaxOffset.x : 0f, 0f, _cameraTrainCurOffset.z), 5f * Time.deltaTime);
            camera3D.transform.LookAt(root);
            // Keeps only the pitch from LookAt, zeroing local yaw and roll.
            camera3D.transform.localRotation = Quaternion.Euler(camera3D.transform.localEulerAngles.x, 0f, 0f);
            // At full zoom out (zoom 1, the whole map in view) the corners move to the origin.
            corners.leftTop.position = Vector3.Lerp(corners.leftTop.position, corners.ltMaxPos * (1f-_zoomPercent), 1 * Time.deltaTime);
            corners.rightBottom.position = Vector3.Lerp(corners.rightBottom.position, corners.rbMaxPos * (1f - _zoomPercent), 1 * Time.deltaTime);
            // Spins root continuously at 2 degrees per second around y.
            root.transform.Rotate(0f, Time.deltaTime * 2f, 0f);
        }

        public Vector3 GetPosition()
        {
            return root.position;
        }

        public Vector3 GetNewPosition()
        {
            return _newPosition;
        }

        public void SetPosition(Vector3 newPos)
        {
            root.position = newPos;
        }

        /// <summary>
        /// Each call moves root one easing step of 8 × deltaTime toward the target, so it must be
        /// called every frame to arrive.
        /// </summary>
        public void GoToPosition(Vector3 newPos)
        {
            _newPosition = newPos;
            root.position = Vector3.Lerp(root.position, _newPosition, 8f * Time.deltaTime);
        }

        public void ClampPosition(Vector3 pos)
        {
            float x = pos.x;
            float z = pos.z;
            // Records pos as the eased target first; the SetPosition below then places root
            // directly, so root ends exactly on pos when inside the border or on the crossed edge.
            GoToPosition(new Vector3(x, root.position.y, z));

            _intersectBorder = false;

            // x must lie between the two corners' x, and z between right-bottom z and left-top z;
            // because the corners shrink with zoom, the allowed area narrows as the zoom rises.
            if (pos.x < corners.leftTop.position.x)
            {
                x = corners.leftTop.position.x;
                _intersectBorder = true;
            }
            else if (pos.x > corners.rightBottom.position.x)
            {
                x = corners.rightBottom.position.x;
                _intersectBorder = true;
            }

            if (pos.z < corners.rightBottom.position.z)
            {
                z = corners.rightBottom.position.z;
                _intersectBorder = true;
            }
            else if (pos.z > corners.leftTop.position.z)
            {
                z = corners.leftTop.position.z;
                _intersectBorder = true;
            }

            SetPosition(new Vector3(x, root.position.y, z));
        }

        public bool IntersectBorder()
        {
            return _intersectBorder;
        }
    }
}
