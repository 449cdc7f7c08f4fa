using UnityEngine;

namespace UI
{
    /// <summary>
    /// Ready button that starts hidden and fades in when the tutorial asks for it.
    /// </summary>
    public class TutorialReadyButClick : ButtonClick
    {
        private CanvasGroup _cg;
        
        
        private void Start()
        {
            // Cached in Start, so a Show event arriving before Start would find it null.
            _cg = GetComponent<CanvasGroup>();

            Hide();
        }


        private void OnEnable()
        {
            EventManager.tutorialShowReadyBut += Show;
        }

        private void OnDisable()
        {
            EventManager.tutorialShowReadyBut -= Show;
        }


        public override void OnClick()
        {
            EventManager.SendTutorialReadyButClick();

            Hide();
        }

        
        private void Show()
        {
            // Input is enabled at once while the fade-in still runs, so a click can land during
            // the fade.
            LeanTween.alphaCanvas(_cg, 1, 0.5f).setEase(LeanTweenType.easeOutQuad);

            _cg.interactable = true;
            _cg.blocksRaycasts = true;
        }

        private void Hide()
        {
            // Alpha is cut to zero at once instead of fading so the button cannot be seen after a
            // click; a fade-in still running is cancelled first.
            LeanTween.cancel(gameObject);
            _cg.alpha = 0;

            _cg.interactable = false;
            _cg.blocksRaycasts = false;
        }
    }
}
