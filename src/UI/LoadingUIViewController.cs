/*
 * Drives a loading screen with three parts: a fill bar that eases toward a target set from
 * outside, a proceed image toggled as a raycast target, and a status text. The status text shows
 * either a looping fading prompt or a static loading label, depending on autoContinue. Awake
 * empties the bar and makes the button unclickable before any caller updates them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class LoadingUIViewController : BaseViewController
    {
        public Image line;
        public Image proceedButton;
        public Text text;
        public bool autoContinue;
        
        private float _fill;


        private void Awake()
        {
            line.fillAmount = 0;
            SetLineFill(0);
            SetButtonNOTInteractable();
        }
        
        
        protected override void Update()
        {
            base.Update();

            // Each frame closes a 3·deltaTime share of the gap to _fill; at 60 fps that is 5% of
            // the remaining gap per frame, so the bar eases in rather than jumping.
            line.fillAmount = Mathf.Lerp(line.fillAmount, _fill, 3 * Time.deltaTime);
        }


        public void SetLineFill(float value)
        {
            _fill = value;
        }

        public void SetButtonInteractable()
        {
            if (proceedButton != null)
            {
                proceedButton.raycastTarget = true;
            }
        }

        public void SetButtonNOTInteractable()
        {
            if (proceedButton != null)
            {
                proceedButton.raycastTarget = false;
            }
        }
        
        public void SetTextClickToContinue()
        {
            // The fade loop runs only for the tap prompt; with autoContinue the static label is
            // shown instead.
            if (autoContinue == false)
            {
                text.text = Words.tap_screen_to_continue;
                StartCoroutine(IEAnimateAlpha(text));
            }
            else
            {
                text.text = Words.loading;
            }
        }

        private IEnumerator IEAnimateAlpha(MaskableGraphic graphics)
        {
            var time = 3f;

            // Each 3 s cycle fades out over 1.5 s, then fades in over 1.5 s after a 1.5 s delay;
            // it never ends on its own.
            while (true)
            {
                AppUtilities.AnimateAlpha(graphics, 1, 0, time / 2, 0, LeanTweenType.easeInOutSine, true);
                AppUtilities.AnimateAlpha(graphics, 0, 1, time / 2, time / 2, LeanTweenType.easeInOutSine, true);
                yield return new WaitForSeconds(time);
            }
        }
    }
}
