/*
 * Modal message with a header, text, one optional action button and a close button. Init fills the
 * texts and wires both buttons so that each click destroys the dialog, after running the given
 * action or CloseButtonCallback. Escape or Return triggers the close button if present, else the
 * action button if it is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace GrandSniperZombieShow
{
    public class OneButtonDialog : MonoBehaviour
    {
        [SerializeField]
        private Button Button = null;
        [SerializeField]
        private Text HeaderText = null;
        [SerializeField]
        private Text MessageText = null;
        [SerializeField]
        private Text ButtonText = null;
        [SerializeField]
        private Button CloseButton = null;

        private UnityAction _buttonClickCallback;

        public bool ShowButton
        {
            get
            {
                return Button.gameObject.activeSelf;
            }

            set
            {
                Button.gameObject.SetActive(value);
            }
        }

        public bool ShowCloseButton
        {
            get
            {
                return CloseButton.gameObject.activeSelf;
            }

            set
            {
                CloseButton.gameObject.SetActive(value);
            }
        }

        public string Message
        {
            get
            {
                return MessageText.text;
            }

            set
            {
                MessageText.text = value;
            }
        }

        public UnityAction CloseButtonCallback { get; set; }

        public void Init(string header, string message, string textButton, UnityAction buttonClickCallback)
        {
            _buttonClickCallback = buttonClickCallback;

            HeaderText.text = header;
            MessageText.text = message;
            ButtonText.text = textButton;
            // With no action the main button is hidden, though its destroy listener is still added
            // below.
            if (_buttonClickCallback == null)
            {
                ShowButton = false;
            }
            else
            {
                // Added before the destroy listener, so the action runs first while the dialog
                // still exists.
                Button.onClick.AddListener(_buttonClickCallback);
            }
            Button.onClick.AddListener(() => Destroy(gameObject));
            CloseButton.onClick.AddListener(() =>
           {
               // Read at click time, so it may be assigned after Init.
               CloseButtonCallback?.Invoke();
               Destroy(gameObject);
           }
          );
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return))
            {
                // The close button takes priority; the check also covers a reference that is
                // missing or destroyed.
                if (CloseButton)
                {
                    CloseButton.onClick.Invoke();
                }
                else if (ShowButton)
                {
                    Button.onClick.Invoke();
                }
            }
        }

    }
}
