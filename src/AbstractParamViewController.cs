/*
 * Base for HUD widgets that show one mission parameter (time, shots or kills) as an icon plus a
 * text value. A subclass sets _targetParam and _targetCount, calls one of the Set*View methods to
 * pick the icon and reset the text, then subscribes SetTime or SetText to a game event. SetTime
 * formats the clock and, on countdowns, pulses the text and plays sounds as time runs out. SetText
 * shows a count, with "/target" added when a target is set.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AbstractParamViewController : MonoBehaviour
{
    public Image image;
    public Text text;
    public Sprite timeIcon;
    public Sprite ammoIcon;
    public Sprite killIcon;

    protected ParameterType _targetParam;
    protected int _targetCount;

    /// <summary>
    /// Read from AppData on every access rather than cached, so it always reflects the mission that
    /// is current at that moment.
    /// </summary>
    protected MissionCard _missionCard
    {
        get
        {
            return AppData.GetCurrentMissionCard();
        }
    }

    protected void SetTimeView()
    {
        image.sprite = timeIcon;
        // Starts the display at zero; the tick rate comes from the static Timer.frequency.
        SetTime(0, Timer.frequency, TimerType.CountUp);
    }
    protected void SetShotsView()
    {
        image.sprite = ammoIcon;
        SetText(0);
    }
    protected void SetKillView()
    {
        image.sprite = killIcon;
        SetText(0);
    }
    protected void HideAll()
    {
        image.gameObject.SetActive(false);
        text.gameObject.SetActive(false);
    }

    protected void SetTime(int time, int frequency, TimerType type)
    {
        text.text = AppUtilities.FormatTimeToString(time);

        // Only countdowns with time at or above zero get sounds and pulses; count-up timers just
        // update the text.
        if (type != TimerType.CountDown || time < 0)
        {
            return;
        }

        if (time == 0)
        {
            SoundManager.instance.PlayTimerEnd();
        }
        else if (time <= 6 * frequency)
        {
            if (time % (frequency / 2) == 0)
            {
                Emergency(0.4f);
            }
        }
        else if (time <= 11 * frequency && time % frequency == 0)
        {
            Emergency(0.8f);
        }
    }

    /// <summary>
    /// Text pulses: a scale up and back while it turns red and fades back to white, all timed to fit
    /// the given duration.
    /// </summary>
    protected void Emergency(float time)
    {
        GameObject textObject = text.gameObject;
        float halfTime = time / 2f;

        // Stops any pulse still running so a new one doesn't fight the old tweens.
        LeanTween.cancel(textObject);

        LeanTween.scale(textObject, Vector3.one * 1.1f, halfTime).setEase(LeanTweenType.easeInOutBack);
        LeanTween.scale(textObject, Vector3.one, halfTime).setEase(LeanTweenType.easeInOutBack).setDelay(halfTime);

        LeanTween.value(textObject, (r) => { text.color = new Color(1f, 1f - r, 1f - r); }, 0f, 1f, halfTime);
        LeanTween.value(textObject, (r) => { text.color = new Color(1f, 1f - r, 1f - r); }, 1f, 0f, halfTime).setDelay(halfTime);

        SoundManager.instance.PlayTimerEmergency();
    }

    protected void SetText(int value)
    {
        // Negative values are shown as 0.
        value = Mathf.Clamp(value, 0, int.MaxValue);

        // A target of 0 means no suffix: value 3 with target 10 shows "3/10", and with target 0 it
        // shows "3".
        string targetPart = _targetCount != 0 ? "/" + _targetCount : string.Empty;
        text.text = value + targetPart;
    }
}
