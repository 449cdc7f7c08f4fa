using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text formatters in the current language, and tween helpers over LeanTween (also usable as
/// extension methods).
/// </summary>
public static class AppUtilities
{
    /// <summary>
    /// Tenths of a second as "mm:ss", or "h:mm:ss" from an hour; negative times show as zero.
    /// </summary>
    public static string FormatTimeToString(int tenths)
    {
        TimeSpan time = TimeSpan.FromSeconds(Math.Max(0, tenths) / 10);
        return time.Hours > 0 ? time.ToString(@"h\:mm\:ss") : time.ToString(@"mm\:ss");
    }

    public static string AddValueToString(string text, int value)
    {
        return text + " " + value;
    }

    /// <summary>
    /// The description of a mission type with its target put in, e.g. "Kill 10 zombies as fast as
    /// you can".
    /// </summary>
    public static string GetMissionDescriptionByType(MissionType type, int target)
    {
        return string.Format(Words.Get("mission_" + type), target);
    }

    public static string GetAchievementNameByType(AchievementType type)
    {
        return Words.Get("achievement_" + type);
    }

    /// <summary>
    /// One line per target, e.g. "Reach level 5".
    /// </summary>
    public static string GetAchievementDescriptionByCard(AchievementCard card)
    {
        return string.Join("\n", card.targets.Select(t => string.Format(Words.Get("achievement_" + t.param), t.value)));
    }

    /// <summary>
    /// The text in the current language, English when that one is empty.
    /// </summary>
    public static string GetOfferTitleByLanguage(OfferCard.OfferTextItem item)
    {
        var text = (string)typeof(OfferCard.OfferTextItem).GetField(Words.currentLanguage).GetValue(item);
        return string.IsNullOrEmpty(text) ? item.EN : text;
    }

    /// <summary>
    /// Puts the count ({0}) and the booster's name ({1}) into the title.
    /// </summary>
    public static string GetOfferTitleByBoosterType(BoosterType type, string title, int count)
    {
        string name = string.Empty;
        switch (type)
        {
            case BoosterType.ZombieDetect:
                name = Words.zombie_detector;
                break;
            case BoosterType.DoubleBonus:
                name = Words.double_bonus;
                break;
            case BoosterType.XRay:
                name = Words.xray;
                break;
            case BoosterType.Rage:
                name = Words.rage;
                break;
            case BoosterType.UnlimitedAmmo:
                name = Words.infinit_ammo;
                break;
        }

        return string.Format(title, count, name);
    }

    /// <summary>
    /// Puts the gold count ({0}) into the title.
    /// </summary>
    public static string GetOfferTitleForGold(string title, int count)
    {
        return string.Format(title, count);
    }

    /// <summary>
    /// Enum values as their names, e.g. NPC races as the tags to look for.
    /// </summary>
    public static List<string> ConvertEnumToString<T>(List<T> values)
    {
        return values.Select(v => v.ToString()).ToList();
    }

    public static LTDescr AnimateAlpha(this CanvasGroup canvasGroup, float from, float to, float time, float delay = 0f,
        LeanTweenType ease = LeanTweenType.linear, bool ignoreTimeScale = true)
    {
        return LeanTween.value(canvasGroup.gameObject, a => canvasGroup.alpha = a, from, to, time)
            .setDelay(delay).setEase(ease).setIgnoreTimeScale(ignoreTimeScale);
    }

    /// <summary>
    /// Tweens the alpha of a Text or Image colour, keeping its RGB.
    /// </summary>
    public static LTDescr AnimateAlpha(this Graphic graphic, float from, float to, float time, float delay = 0f,
        LeanTweenType ease = LeanTweenType.linear, bool ignoreTimeScale = true)
    {
        return LeanTween.value(graphic.gameObject, a =>
            {
                Color color = graphic.color;
                color.a = a;
                graphic.color = color;
            }, from, to, time)
            .setDelay(delay).setEase(ease).setIgnoreTimeScale(ignoreTimeScale);
    }

    /// <summary>
    /// Tweens a uniform local scale.
    /// </summary>
    public static LTDescr AnimateScale(this GameObject gameObject, float from, float to, float time, float delay,
        LeanTweenType ease, bool ignoreTimeScale = true)
    {
        return LeanTween.value(gameObject, s => gameObject.transform.localScale = Vector3.one * s, from, to, time)
            .setDelay(delay).setEase(ease).setIgnoreTimeScale(ignoreTimeScale);
    }

    /// <summary>
    /// Tweens the local scale's y only, then calls onComplete.
    /// </summary>
    public static LTDescr AnimateScaleY(this GameObject gameObject, float from, float to, float time, float delay,
        LeanTweenType ease, Action onComplete)
    {
        return LeanTween.value(gameObject, y =>
            {
                Vector3 scale = gameObject.transform.localScale;
                scale.y = y;
                gameObject.transform.localScale = scale;
            }, from, to, time)
            .setDelay(delay).setEase(ease).setOnComplete(onComplete);
    }

    public static LTDescr AnimateLocalPositionY(this RectTransform rectTransform, float from, float to, float time)
    {
        return LeanTween.value(rectTransform.gameObject, y =>
        {
            Vector3 position = rectTransform.localPosition;
            position.y = y;
            rectTransform.localPosition = position;
        }, from, to, time);
    }

    /// <summary>
    /// Shakes the local position by up to magnitude units, the shake fading by damping units per
    /// real second, after a real-time delay; host runs the coroutine.
    /// </summary>
    public static void AnimateShake(this GameObject gameObject, float magnitude, float damping, float delay,
        MonoBehaviour host)
    {
        host.StartCoroutine(IEShake(gameObject.transform, magnitude, damping, delay));
    }

    private static IEnumerator IEShake(Transform transform, float magnitude, float damping, float delay)
    {
        yield return new WaitForSecondsRealtime(delay);

        Vector3 origin = transform.localPosition;
        while (magnitude > 0f)
        {
            transform.localPosition = origin + new Vector3(UnityEngine.Random.Range(-magnitude, magnitude),
                UnityEngine.Random.Range(-magnitude, magnitude), 0f);
            magnitude -= damping * Time.unscaledDeltaTime;
            yield return null;
        }

        transform.localPosition = origin;
    }
}
