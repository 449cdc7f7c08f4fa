/*
 * Mission clock label. It shows every missionTimeCount tick. On countdowns it plays the end sound
 * at zero and pulses the text red with a sound as time runs low, using the same thresholds as the
 * parameter widgets.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.GameScene
{
    public class TimeViewController : MonoBehaviour
    {
        public Text timeText;

        private void OnEnable()
        {
            Game.EventManager.missionTimeCount += SetTime;
        }
        private void OnDisable()
        {
            Game.EventManager.missionTimeCount -= SetTime;
        }

        private void SetTime(int time, int frequency, TimerType type)
        {
            timeText.text = AppUtilities.FormatTimeToString(time);


            if (type == TimerType.CountDown)
            {
                // Negative countdown times only update the text.
                if (time < 0)
                {

                }
                else if (time == 0)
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
                else if (time <= 11 * frequency)
                {
                    if (time % frequency == 0)
                    {
                        Emergency(0.8f);
                    }
                }
            }
        }

        private void Emergency(float time)
        {
            // Stops an unfinished pulse before starting the next.
            LeanTween.cancel(timeText.gameObject);

            LeanTween.scale(timeText.gameObject, Vector3.one * 1.1f, time / 2f).setEase(LeanTweenType.easeInOutBack);
            LeanTween.scale(timeText.gameObject, Vector3.one, time / 2f).setEase(LeanTweenType.easeInOutBack).setDelay(time / 2f);

            // r = 1 gives pure red, so the text goes from white to red in the first half and back
            // in the second.
            LeanTween.value(timeText.gameObject, (r) => { timeText.color = new Color(1f, 1f - r, 1f - r); }, 0f, 1f, time / 2f);
            LeanTween.value(timeText.gameObject, (r) => { timeText.color = new Color(1f, 1f - r, 1f - r); }, 1f, 0f, time / 2f).setDelay(time / 2f);

            SoundManager.instance.PlayTimerEmergency();
        }
    }
}
