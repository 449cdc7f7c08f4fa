/*
 * Runs the startup splash. The back image fades out over the first second, bloom ramps from 0 to 3
 * over five seconds, the image fades back in from 4 to 5 seconds (measured from the end of the
 * first wait), and the app-start event is sent one second after that. Meanwhile, Update flashes
 * chromatic aberration on for single frames at random.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI.AppLoader
{
    public class AppLoaderViewController : MonoBehaviour
    {
        public Image backImage;
        public FxPro fxPro;

        private int cntr;

        private IEnumerator Start()
        {
            backImage.AnimateAlpha(1f, 0f, 1f, 0f, LeanTweenType.easeInOutQuad);

            yield return new WaitForSeconds(1f);

            // OnValidate is re-run after each intensity change on the effect.
            LeanTween.value(fxPro.gameObject, (i) => { fxPro.BloomParams.BloomIntensity = i; fxPro.OnValidate(); }, 0f, 3f, 5f).setEase(LeanTweenType.easeInOutQuad);

            yield return new WaitForSeconds(4f);

            backImage.AnimateAlpha(0f, 1f, 1f, 0f, LeanTweenType.easeInOutQuad);

            // Whenever the tutorial is not yet completed, defaults are reset and tutorial step 1
            // is reported.
            if (!AppData.IsTutorialCompleted())
            {
                AppData.SetApplicationDefaultValues();
                Metrica.ReportEvent("Tutorial", new Dictionary<string, object>() { { "StepId", 1 } });
            }

            yield return new WaitForSeconds(1f);

            EventManager.SendStartApp();
        }
        private void Update()
        {
            cntr++;

            // The divisor is redrawn each frame from 50 to 99, since the integer Random.Range
            // excludes its upper bound. Aberration is on only for frames where the counter divides
            // evenly.
            if (cntr % Random.Range(50, 100) == 0)
            {
                fxPro.ChromaticAberration = true;
            }
            else
            {
                fxPro.ChromaticAberration = false;
            }
        }
    }
}
