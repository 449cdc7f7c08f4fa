/*
 * Runs a short slow-motion close-up. SetTarget places this camera at a random spot near the target
 * and aims it at the target. SetCamera(true) then disables every other camera found, plus its
 * AudioListener, after recording their states, and tweens Time.timeScale down. Update counts
 * actionTime down in real seconds. In the last _fadeTime seconds it tweens time back up, and at
 * zero SetCamera(false) restores the recorded cameras and listeners. Each frame fixedDeltaTime is
 * scaled with timeScale so physics steps shrink with slow motion.
 */
using UnityEngine;
using Game.Effects;

public class ActionCamera : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last ActionCamera to awake is the one other code reaches.
    /// </summary>
    public static ActionCamera instance;

    /// <summary>
    /// Snapshot of one camera's enabled state, and its listener's, taken at takeover so
    /// SetCamera(false) can put them back.
    /// </summary>
    public class CameraItem
    {
        public Camera cam;
        public bool previousCamState;
        /// <summary>
        /// Only written when the camera has an AudioListener; it is also only read in that case.
        /// </summary>
        public bool previousListenerState;

        public CameraItem(Camera _cam, bool _prevCamState)
        {
            cam = _cam;
            previousCamState = _prevCamState;
        }
    }

    public float actionTime = 1.5f;
    public LayerMask layerMask;

    /// <summary>
    /// Length of each time-scale tween, and the window before the end of the shot in which normal
    /// time is restored.
    /// </summary>
    private float _fadeTime = 0.2f;
    private Camera _thisCam;
    private AudioListener _thisListener;
    /// <summary>
    /// Guards SetCamera so repeated calls with the same value do nothing.
    /// </summary>
    private bool _curState;
    private float _showTime;
    private float _curTimeScale;
    private CameraItem[] _camItems;
    private float _defaultFixedDeltaTime;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        _thisCam = GetComponent<Camera>();
        _thisListener = GetComponent<AudioListener>();
        _thisCam.enabled = false;
        _thisListener.enabled = false;
        _defaultFixedDeltaTime = Time.fixedDeltaTime;
        _curTimeScale = 1f;
    }

    private void Update()
    {
        // Unscaled time keeps the countdown in real seconds while timeScale is low. With
        // actionTime 1.5 and _fadeTime 0.2, the shot stays slow for about 1.3 s, ramps back over
        // the last 0.2 s, then ends.
        _showTime -= Time.unscaledDeltaTime;

        // Also runs every idle frame; SetCamera returns at once because _curState is already
        // false.
        if (_showTime < 0f)
        {
            _showTime = 0f;
            SetCamera(false);
        }
        else if(_showTime < _fadeTime)
        {
            SetNormalTime();
        }

        // Set speed
        if (Time.timeScale != 0f)
            Time.fixedDeltaTime = _defaultFixedDeltaTime * Time.timeScale;
    }

    public void SetTarget(Transform target)
    {
        if (!BoosterFXController.instance.canAction)
            return;

        // Each horizontal axis gets 1 to 3 units with a random sign, and the spot is raised 1
        // unit.
        var spot = target.position + GetRandomPosAround(1f, 3f) + Vector3.up;

        // Pulls the spot back in front of anything on layerMask between the target and the spot.
        var pos = CheckPosition(target.position, spot);

        transform.position = pos;
        transform.LookAt(target);

        SetCamera(true);
        // A second call during a shot moves the camera and restarts the timer; SetCamera(true)
        // returns early, so the saved states are kept.
        _showTime = actionTime;
    }

    private void SetCamera(bool enable)
    {
        if (_curState == enable)
            return;

        _curState = enable;

        if (enable)
        {
            // The list includes this camera, which is stored but skipped, so it is never disabled
            // or restored here.
            var cams = (Camera[])FindObjectsOfType(typeof(Camera));
            _camItems = new CameraItem[cams.Length];
            for (int i = 0; i < _camItems.Length; i++)
            {
                _camItems[i] = new CameraItem(cams[i], cams[i].enabled);
                if (_camItems[i].cam != _thisCam)
                {
                    _camItems[i].cam.enabled = false;
                    var camListener = _camItems[i].cam.GetComponent<AudioListener>();
                    if (camListener)
                    {
                        _camItems[i].previousListenerState = camListener.enabled;
                        camListener.enabled = false;
                    }
                }
            }

            SetSlowMo();
        }
        else
        {
            // Restores from the array built on the last enable.
            for (int i = 0; i < _camItems.Length; i++)
            {
                if (_camItems[i].cam != _thisCam)
                {
                    _camItems[i].cam.enabled = _camItems[i].previousCamState;
                    var camListener = _camItems[i].cam.GetComponent<AudioListener>();
                    if (camListener)
                    {
                        camListener.enabled = _camItems[i].previousListenerState;
                    }
                }
            }
        }

    	_thisCam.enabled = enable;
        _thisListener.enabled = enable;
    }

    private void SetSlowMo()
    {
        _curTimeScale = Time.timeScale;
        // Goes from 1 to 0.03 over _fadeTime real seconds; ignoring time scale stops the tween
        // from being slowed by its own effect.
        LeanTween.value(gameObject, t => Time.timeScale = t, 1f, 0.03f, _fadeTime).setIgnoreTimeScale(true);
    }
    private void SetNormalTime()
    {
        // Update calls this every frame of the fade window, so the check starts only one tween and
        // lets a running slow-down finish first.
        if (!LeanTween.isTweening(gameObject))
        {
            LeanTween.value(gameObject, t => Time.timeScale = t, 0.03f, _curTimeScale, _fadeTime).setIgnoreTimeScale(true);
        }
    }


    /// <summary>
    /// Raycasts up to 10 units on layerMask from the target toward testPosition; on a hit returns
    /// the hit point one unit back toward the target, otherwise testPosition unchanged.
    /// </summary>
    private Vector3 CheckPosition(Vector3 targetPosition, Vector3 testPosition)
    {
        // The ray starts 1 unit above the target, matching the Vector3.up added to the spot.
        targetPosition += Vector3.up;
        var retPos = testPosition;
        var dir = testPosition - targetPosition;
        var ray = new Ray(targetPosition, dir);

        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 10, layerMask))
        {
            retPos = hit.point - dir.normalized;
        }
        return retPos;
    }

    private Vector3 GetRandomPosAround(float minDist, float maxDist)
    {
        // Random.Range(0,2) on ints yields 0 or 1, so the sign is -1 or +1, e.g. x = -2.4, z =
        // 1.7.
        var x = Random.Range(minDist, maxDist) * (Random.Range(0,2) == 0 ? -1 : 1);
        var z = Random.Range(minDist, maxDist) * (Random.Range(0, 2) == 0 ? -1 : 1);
        return new Vector3(x, 0, z);
    }
}
