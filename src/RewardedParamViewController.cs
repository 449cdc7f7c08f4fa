/*
 * Shows the mission's rewarded parameter beside the progress widget. It subscribes on enable and
 * unsubscribes on disable using _targetParam. Counts are always shown without a target.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardedParamViewController : AbstractParamViewController
{
    protected void OnEnable()
    {
        if (_missionCard != null)
        {
            var rewardedParam = _missionCard.missionRewards.rewardedParam;
            // If the rewarded parameter equals the progress parameter, this widget hides itself so
            // the same value isn't shown twice.
            _targetParam = rewardedParam == _missionCard.progressParam.param ? ParameterType.None : rewardedParam;
            _targetCount = 0;

            switch (_targetParam)
            {
                case ParameterType.TimeSeconds:
                    SetTimeView();

                    Game.EventManager.missionTimeCount += SetTime;
                    break;
                case ParameterType.ShotsCount:
                    SetShotsView();

                    // Uses shotsValue, not the shots-left event used by the progress widget.
                    Game.EventManager.shotsValue += SetText;
                    break;
                case ParameterType.ZombieKill:
                    _targetCount = 0;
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
        switch (_targetParam)
        {
            case ParameterType.TimeSeconds:
                Game.EventManager.missionTimeCount -= SetTime;
                break;
            case ParameterType.ShotsCount:
                Game.EventManager.shotsValue -= SetText;
                break;
            case ParameterType.ZombieKill:
                Game.EventManager.zombieKillsCount -= SetText;
                break;
        }
    }
}
