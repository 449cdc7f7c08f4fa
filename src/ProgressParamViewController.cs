/*
 * Shows the mission's progress parameter. On enable it reads the current mission card, picks the
 * view for that parameter and subscribes to the matching game event. OnDisable unsubscribes by
 * switching on the same _targetParam, so both switches must list the same cases.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressParamViewController : AbstractParamViewController
{
    protected void OnEnable()
    {
        if (_missionCard != null)
        {
            _targetParam = _missionCard.progressParam.param;

            switch (_targetParam)
            {
                case ParameterType.TimeSeconds:
                    // Time and kills show progress against the card's target; the cast drops any
                    // fractional part.
                    _targetCount = (int)_missionCard.GetProgressTargetValue();
                    SetTimeView();

                    Game.EventManager.missionTimeCount += SetTime;
                    break;
                case ParameterType.ShotsCount:
                    // Shots left are shown as a plain count with no "/target".
                    _targetCount = 0;
                    SetShotsView();

                    Game.EventManager.shotsLeftValue += SetText;
                    break;
                case ParameterType.ZombieKill:
                    _targetCount = (int)_missionCard.GetProgressTargetValue();
                    SetKillView();

                    Game.EventManager.zombieKillsCount += SetText;
                    break;
                case ParameterType.None:
                    HideAll();
                    break;
            }
        }
        else
        {
            HideAll();
        }
    }
    protected void OnDisable()
    {
        // Uses the _targetParam from the last OnEnable. If no card was found, the old value
        // remains, and removing a handler that isn't subscribed does nothing.
        switch (_targetParam)
        {
            case ParameterType.TimeSeconds:
                Game.EventManager.missionTimeCount -= SetTime;
                break;
            case ParameterType.ShotsCount:
                Game.EventManager.shotsLeftValue -= SetText;
                break;
            case ParameterType.ZombieKill:
                Game.EventManager.zombieKillsCount -= SetText;
                break;
        }
    }
}
