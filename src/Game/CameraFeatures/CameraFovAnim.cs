/*
 * Oscillates the camera's field of view above its starting value, driven by game time.
 */
using UnityEngine;

namespace Game.CameraFeatures
{
    public class CameraFovAnim : MonoBehaviour
    {
        private Camera _cam;
        private float _startFov;
        private float _fov;
        private float _speed = 1f;

        void Start()
        {
            _cam = GetComponent<Camera>();
            _startFov = _cam.fieldOfView;
        }

        void Update()
        {
            // Sin+1 lies in 0..2, so the added offset ranges from 0 to 10 degrees.
            _fov = (Mathf.Sin(Mathf.PingPong(Time.time / 5, Time.time * Mathf.PI)) + 1) * 5;
            _cam.fieldOfView = _startFov + _fov;
        }
    }
}
