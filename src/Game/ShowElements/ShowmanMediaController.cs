using System;
using System.Collections;
using UI;
using UnityEngine;

namespace Game.ShowElements
{
    /// <summary>
    /// The show host's appearances in the tutorial: his video screen, his voice and his words on
    /// the showman text panel, for the length of each appearance.
    /// </summary>
    public class ShowmanMediaController : MonoBehaviour
    {
        [Serializable]
        public class ShowmanItem
        {
            public AudioClip voice;
            public string text;
            public float duration = 5f;
        }

        public static ShowmanMediaController instance;

        public GameObject videoScreen;
        public AudioSource audioSource;
        public ShowmanTextViewController textView;
        public ShowmanItem welcome, greetings, finish;

        private Coroutine _cor;

        private void Awake()
        {
            instance = this;
            videoScreen.SetActive(false);
        }

        public void TutorialWelcome()
        {
            Play(welcome);
        }

        public void TutorialGreetings()
        {
            Play(greetings);
        }

        public void TutorialFinish()
        {
            Play(finish);
        }

        /// <summary>
        /// A new appearance cuts the one still running.
        /// </summary>
        private void Play(ShowmanItem item)
        {
            if (_cor != null)
            {
                StopCoroutine(_cor);
            }
            _cor = StartCoroutine(IEPlay(item));
        }

        private IEnumerator IEPlay(ShowmanItem item)
        {
            videoScreen.SetActive(true);
            textView.Show(item.text);
            audioSource.Stop();
            if (AppData.IsSoundEnabled())
            {
                audioSource.clip = item.voice;
                audioSource.Play();
            }

            yield return new WaitForSeconds(item.duration);
            textView.Hide();
            videoScreen.SetActive(false);
        }
    }
}
