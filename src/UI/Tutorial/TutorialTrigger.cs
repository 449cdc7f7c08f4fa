using UnityEngine;

namespace UI.Tutorial
{
    /// <summary>
    /// The tutorial's enter or exit spot: hidden until the tutorial shows it; once the main camera
    /// looks at it, it asks for the Ready button, and the Ready click hides it and sends its action.
    /// </summary>
    public class TutorialTrigger : MonoBehaviour
    {
        public bool exit;
        /// <summary>
        /// Largest angle in degrees between the camera's view and the spot that counts as looking.
        /// </summary>
        public float lookAngle = 10f;

        private bool _asked;

        /// <summary>
        /// Subscribed while hidden too, so it can show itself.
        /// </summary>
        private void Awake()
        {
            if (exit)
            {
                EventManager.tutorialExitTriggerShow += Show;
            }
            else
            {
                EventManager.tutorialEnterTriggerShow += Show;
            }
            gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            EventManager.tutorialExitTriggerShow -= Show;
            EventManager.tutorialEnterTriggerShow -= Show;
        }

        private void OnEnable()
        {
            EventManager.tutorialReadyButClick += Ready;
        }

        private void OnDisable()
        {
            EventManager.tutorialReadyButClick -= Ready;
        }

        private void Show()
        {
            _asked = false;
            gameObject.SetActive(true);
        }

        private void Update()
        {
            Camera cam = Camera.main;
            if (_asked || cam == null)
            {
                return;
            }
            if (Vector3.Angle(cam.transform.forward, transform.position - cam.transform.position) < lookAngle)
            {
                _asked = true;
                EventManager.SendTutorialShowReadyBut();
            }
        }

        private void Ready()
        {
            if (!_asked)
            {
                return;
            }
            gameObject.SetActive(false);
            if (exit)
            {
                EventManager.SendTutorialExitTriggerAction();
            }
            else
            {
                EventManager.SendTutorialEnterTriggerAction();
            }
        }
    }
}
