/*
 * Bobs a target upward by amplitude and back along local Y, forever, after a delay. Each
 * half-cycle is one eased LeanTween move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintArrowAnimation : MonoBehaviour
{
    public GameObject target;
    public float amplitude = 40;
    public float animCycleTime = 2f;
    public float delay;

    IEnumerator Start()
    {
        // The rest height is read before the delay, so every downward move returns to the height
        // at Start instead of drifting.
        float startY = target.transform.localPosition.y;
        yield return new WaitForSeconds(delay);

        while (true)
        {
            LeanTween.cancel(target);
            LeanTween.moveLocalY(target, startY+amplitude, animCycleTime / 2).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(animCycleTime / 2);
            LeanTween.cancel(target);
            LeanTween.moveLocalY(target, startY, animCycleTime / 2).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(animCycleTime / 2);
        }
    }
}
