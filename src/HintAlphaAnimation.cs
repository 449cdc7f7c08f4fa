/*
 * Pulses a CanvasGroup's alpha up from minAlpha to maxAlpha and back down, forever, after an
 * initial delay. Each half of the cycle is one eased LeanTween value tween lasting animCycleTime /
 * 2.
 */
using System.Collections;
using System.Collections.Generic;
using Game;
using UI;
using UI.Tutorial;
using UnityEngine;

public class HintAlphaAnimation : MonoBehaviour
{
    public CanvasGroup target;
    public float minAlpha;
    public float maxAlpha = 1;
    public float animCycleTime = 2f;
    public float delay;

    IEnumerator Start()
    {
        yield return  new WaitForSeconds(delay);

        while (true)
        {
            // Cancelling first drops any tween still running on the object, so two tweens never
            // write alpha at the same time.
            LeanTween.cancel(target.gameObject);
            LeanTween.value(target.gameObject, (a) => { target.alpha = a; }, minAlpha, maxAlpha, animCycleTime/2).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(animCycleTime / 2);
            LeanTween.cancel(target.gameObject);
            LeanTween.value(target.gameObject, (a) => { target.alpha = a; }, maxAlpha, minAlpha, animCycleTime / 2).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(animCycleTime / 2);
        }
    }
}
