/*
 * A name-entry window that opens on showNameEnterWindow and pauses the game. On nameEnterComplete
 * it stores any non-empty typed name and closes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class EnterNameViewController:BaseViewController
    {
        public InputField input;        

        void Start()
        {
            Hide();
        }

        private void OnEnable()
        {
            EventManager.showNameEnterWindow += Show;
            EventManager.nameEnterComplete += OnComplete;
        }

        private void OnDisable()
        {
            EventManager.showNameEnterWindow -= Show;
            EventManager.nameEnterComplete -= OnComplete;
        }
        
        private void OnComplete()
        {
            if(!string.IsNullOrEmpty(input.text))
            {
                AppData.SetPlayerName(input.text);                
            }
            Hide();
        }

        public override void Show()
        {
            base.Show();
            Time.timeScale = 0;
        }

        public override void Hide()
        {
            // Hide always sets the time scale to 1, not to the value in effect before Show. The
            // Hide call in Start does the same.
            Time.timeScale = 1;
            base.Hide();
        }
    }
}
