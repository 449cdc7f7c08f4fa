// Stand-in for the LeanTween tweening library: tweens that a hidden driver object advances every frame.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts, cancels and advances tweens. Each tween belongs to a GameObject; it reads its start value when its delay
/// has passed, so chained tweens (a scale up, then a delayed scale back) start where the previous one left off.
/// </summary>
public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static LeanTweenDriver driver;

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, gameObject, time, () => t => callOnUpdate(from + (to - from) * t));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, tr, time, () => { Vector3 from = tr.position; return t => tr.position = from + (to - from) * t; });
    }

    /// <summary>Moves toward the target's position as it is each frame, so a moving target is followed.</summary>
    public static LTDescr move(GameObject gameObject, Transform to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, tr, time, () => { Vector3 from = tr.position; return t => tr.position = from + (to.position - from) * t; });
    }

    /// <summary>Moves a UI element to a position in its parent's space.</summary>
    public static LTDescr move(RectTransform rectTransform, Vector3 to, float time)
    {
        return moveLocal(rectTransform.gameObject, to, time);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, tr, time, () => { Vector3 from = tr.localPosition; return t => tr.localPosition = from + (to - from) * t; });
    }

    /// <summary>Tweens only the local y; x and z keep whatever they hold each frame.</summary>
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, tr, time, () =>
        {
            float from = tr.localPosition.y;
            return t => { Vector3 p = tr.localPosition; p.y = from + (to - from) * t; tr.localPosition = p; };
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, tr, time, () => { Vector3 from = tr.localScale; return t => tr.localScale = from + (to - from) * t; });
    }

    public static LTDescr size(RectTransform rectTransform, Vector2 to, float time)
    {
        return Add(rectTransform.gameObject, rectTransform, time, () =>
        {
            Vector2 from = rectTransform.sizeDelta;
            return t => rectTransform.sizeDelta = from + (to - from) * t;
        });
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return Add(canvasGroup.gameObject, canvasGroup, time, () =>
        {
            float from = canvasGroup.alpha;
            return t => canvasGroup.alpha = from + (to - from) * t;
        });
    }

    /// <summary>Stops every tween of the object without calling its on-complete.</summary>
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr tween in tweens)
        {
            tween.stopped |= ReferenceEquals(tween.gameObject, gameObject);
        }
        tweens.RemoveAll(tween => tween.stopped);
    }

    public static void cancel(RectTransform rectTransform)
    {
        cancel(rectTransform.gameObject);
    }

    /// <summary>True while the object has a tween running or waiting out its delay.</summary>
    public static bool isTweening(GameObject gameObject)
    {
        return tweens.Exists(tw => ReferenceEquals(tw.gameObject, gameObject));
    }

    private static LTDescr Add(GameObject gameObject, UnityEngine.Object owner, float time, Func<Action<float>> start)
    {
        if (driver == null)
        {
            var go = new GameObject("LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<LeanTweenDriver>();
        }
        var tween = new LTDescr(gameObject, owner, time, start);
        tweens.Add(tween);
        return tween;
    }

    /// <summary>One frame for every tween; tweens started during it begin next frame.</summary>
    internal static void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tween.stopped && tween.Advance())
            {
                tween.stopped = true;
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}

/// <summary>The hidden object whose Update advances the tweens.</summary>
internal class LeanTweenDriver : MonoBehaviour
{
    private void Update()
    {
        LeanTween.Update();
    }
}

/// <summary>One tween; its setters configure it and return it for chaining.</summary>
public class LTDescr
{
    internal readonly GameObject gameObject;
    internal Action onComplete;
    internal bool stopped;
    private readonly UnityEngine.Object owner;
    private readonly float time;
    private readonly Func<Action<float>> start;
    private Action<float> apply;
    private float delay;
    private float passed;
    private bool ignoreTimeScale;
    private LeanTweenType ease = LeanTweenType.linear;

    internal LTDescr(GameObject gameObject, UnityEngine.Object owner, float time, Func<Action<float>> start)
    {
        this.gameObject = gameObject;
        this.owner = owner;
        this.time = time;
        this.start = start;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    /// <summary>Runs on real time, so it keeps going while Time.timeScale is 0.</summary>
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
    {
        ignoreTimeScale = useUnScaledTime;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>Advances one frame; true when the tween has ended. A destroyed object ends it quietly.</summary>
    internal bool Advance()
    {
        if (gameObject == null || owner == null)
        {
            onComplete = null;
            return true;
        }
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return false;
            }
            dt = -delay;
        }
        if (apply == null)
        {
            apply = start();
        }
        passed += dt;
        float t = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
        apply(LeanTweenEase.Evaluate(ease, t));
        return t >= 1f;
    }
}

/// <summary>Easing curves: progress 0..1 in, eased progress out (the Back curves overshoot).</summary>
public enum LeanTweenType
{
    linear,
    easeInSine,
    easeOutSine,
    easeInOutSine,
    easeOutQuad,
    easeInOutQuad,
    easeInOutQuart,
    easeInExpo,
    easeOutBack,
    easeInOutBack
}

internal static class LeanTweenEase
{
    private const float Back = 1.70158f;
    private const float BackInOut = Back * 1.525f;

    internal static float Evaluate(LeanTweenType ease, float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
            case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case LeanTweenType.easeInOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
            case LeanTweenType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case LeanTweenType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * (float)Math.Pow(1f - t, 4);
            case LeanTweenType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
            case LeanTweenType.easeOutBack:
                float u = t - 1f;
                return 1f + (Back + 1f) * u * u * u + Back * u * u;
            case LeanTweenType.easeInOutBack:
                float s = 2f * t;
                return t < 0.5f
                    ? s * s * ((BackInOut + 1f) * s - BackInOut) / 2f
                    : ((s - 2f) * (s - 2f) * ((BackInOut + 1f) * (s - 2f) + BackInOut) + 2f) / 2f;
            default: return t;
        }
    }
}
