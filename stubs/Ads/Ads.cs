// Stand-in for the project's Unity Ads wrapper (namespace Ads): a rewarded video that is always loaded and is
// watched to the end.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Ads
{
    /// <summary>
    /// The ad manager, one for the whole app: a second copy in a later scene removes itself.
    /// </summary>
    public class UnityAdsManager : MonoBehaviour
    {
        public static UnityAdsManager instance;

        public RewardedVideo rewardedVideo = new RewardedVideo();

        private void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
            rewardedVideo.manager = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>A rewarded video placement; listeners hear how a showing ended.</summary>
    [Serializable]
    public class RewardedVideo
    {
        public UnityEvent onAdFinished = new UnityEvent();
        public UnityEvent onAdSkipped = new UnityEvent();
        public UnityEvent onAdFailed = new UnityEvent();

        internal UnityAdsManager manager;
        private bool showing;

        /// <summary>A video is loaded whenever none is playing.</summary>
        public bool isReady
        {
            get { return !showing; }
        }

        /// <summary>Plays the video; it reports finished on the next frame. Fails at once when not ready.</summary>
        public void Show()
        {
            if (!isReady)
            {
                onAdFailed.Invoke();
                return;
            }
            showing = true;
            manager.StartCoroutine(Play());
        }

        private IEnumerator Play()
        {
            yield return null;
            showing = false;
            onAdFinished.Invoke();
        }
    }

    /// <summary>Keeps the Button on its object clickable only while a rewarded video is ready; disable it to leave
    /// the button to its owner.</summary>
    public class UnityAdsButton : MonoBehaviour
    {
        private Button button;

        private void Awake()
        {
            button = GetComponent<Button>();
        }

        private void Update()
        {
            if (button != null)
            {
                button.interactable = UnityAdsManager.instance && UnityAdsManager.instance.rewardedVideo.isReady;
            }
        }
    }
}
