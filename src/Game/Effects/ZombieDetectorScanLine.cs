/*
 * Drives an expanding scan effect when the detector booster fires. DrawScanLine resets the
 * distance and the emitter scale to zero and sets the scanner origin, and Update then grows both
 * by scanVelocity per second. Update also writes the distance, the width and the four colours to
 * the scanner material every frame, whether or not a scan is running.
 */
using UnityEngine;

namespace Game.Effects
{
    public class ZombieDetectorScanLine : MonoBehaviour
    {
        public static ZombieDetectorScanLine instance;
        public Camera camera;
        public ScannerCameraEffect scanner;
        public Transform emitter;
        public float scanVelocity = 30.0f;
        [Range(1.0f, 20.0f)]
        public float scanWidth = 3.5f;

        public Color leading;
        public Color middle;
        public Color trail;
        public Color horizontalBar;

        private float _scanDistance;
        private bool _scanning;

        void Awake()
        {
            // The last instance to wake overwrites this static field.
            instance = this;
        }

        void OnEnable()
        {
            EventManager.boosterFXDetector += DrawScanLine;
        }

        void OnDisable()
        {
            EventManager.boosterFXDetector -= DrawScanLine;
        }

        void Update()
        {
            if (_scanning)
            {
                // At the default of 30 per second, after 0.5 s the distance is 15 and the emitter
                // scale is 15 on each axis.
                _scanDistance += Time.deltaTime * scanVelocity;
                emitter.localScale += Vector3.one * Time.deltaTime * scanVelocity;
            }

            scanner.SetScanDistance(_scanDistance);
            scanner.m_Material.SetFloat("_ScanWidth", scanWidth);
            scanner.m_Material.SetColor("_LeadColor", leading);
            scanner.m_Material.SetColor("_MidColor", middle);
            scanner.m_Material.SetColor("_TrailColor", trail);
            scanner.m_Material.SetColor("_HBarColor", horizontalBar);

        }

        public void DrawScanLine()
        {
            // Nothing here sets this back to false; each new detector event restarts the scan from
            // zero.
            _scanning = true;
            _scanDistance = 0f;
            emitter.localScale = Vector3.zero;
            scanner.m_Origin = emitter.position;
        }
    }
}
