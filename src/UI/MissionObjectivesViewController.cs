/*
 * Shows a mission briefing while a scene loads. Start picks the mission card, either missionDebug
 * or the current card from AppData. Init then blanks every element and sets icons by parameter
 * type, and IEShow reveals header, description, progress target and rewards on a timed schedule
 * before telling the async loader to start. For Menu or Tutorial destinations the reveal is
 * skipped and the loader is asked to open the scene automatically. Each reward icon's scale tween
 * finishes by invoking a static action, which runs the enabled instance's handler to fade in that
 * place's reward value.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class MissionObjectivesViewController : MonoBehaviour
    {
        /// <summary>
        /// Reward panel: one main icon for the rewarded parameter and three per-place items whose
        /// icons grow and whose values appear in sequence.
        /// </summary>
        [Serializable]
        public class RewardedView
        {
            public GameObject root;
            public Image mainIcon;
            public ObjectiveItem firstPlaceReward;
            public ObjectiveItem secondPlaceReward;
            public ObjectiveItem thirdPlaceReward;
        }

        /// <summary>
        /// An icon and value text under a root object; the root is what SetRewardedValueView
        /// deactivates for area cleaning.
        /// </summary>
        [Serializable]
        public class ObjectiveItem
        {
            public GameObject root;
            public Image icon;
            public Text value;
        }
        
        /// <summary>
        /// When true, Start uses missionDebug instead of the card from AppData.
        /// </summary>
        public bool debug;
        public MissionCard missionDebug;
        public Text header;
        public Text description;
        public RewardedView rewardedView;
        public ObjectiveItem progressView;
        public Sprite killIcon;
        public Sprite timeIcon;
        public Sprite ammoIcon;

        private MissionCard _missionCard;
        /// <summary>
        /// Progress target truncated to int; shown as is, or multiplied by 10 and time-formatted
        /// for MaximumKillsInXTime.
        /// </summary>
        private int _targetValue;

        /// <summary>
        /// Shared by all instances; each enabled instance adds its handlers in OnEnable. Because a
        /// delegate is immutable, the value passed to a tween is fixed at that call, so only
        /// handlers added by then run.
        /// </summary>
        private static Action onCompleteFirst;
        private static Action onCompleteSecond;
        private static Action onCompleteThird;
        
        
        private void Start()
        {
            // The card must be set before Init, since Init and every later reveal step read
            // _missionCard.
            _missionCard = debug ? missionDebug : AppData.GetCurrentMissionCard();
            
            Init();
            Show();
        }
        
        private void OnEnable()
        {
            onCompleteFirst += OnCompleteFirst;
            onCompleteSecond += OnCompleteSecond;
            onCompleteThird += OnCompleteThird;
        }

        private void OnDisable()
        {
            onCompleteFirst -= OnCompleteFirst;
            onCompleteSecond -= OnCompleteSecond;
            onCompleteThird -= OnCompleteThird;
        }

        private void Init()
        {
            _targetValue = (int) _missionCard.GetProgressTargetValue();

            // Parameter types other than these three leave the sprite as assigned in the scene.
            switch (_missionCard.progressParam.param)
            {
                case ParameterType.TimeSeconds:
                    progressView.icon.sprite = timeIcon;
                    break;
                case ParameterType.ShotsCount:
                    progressView.icon.sprite = ammoIcon;
                    break;
                case ParameterType.ZombieKill:
                    progressView.icon.sprite = killIcon;
                    break;
            }

            switch (_missionCard.missionRewards.rewardedParam)
            {
                case ParameterType.TimeSeconds:
                    rewardedView.mainIcon.sprite = timeIcon;
                    break;
                case ParameterType.ShotsCount:
                    rewardedView.mainIcon.sprite = ammoIcon;
                    break;
                case ParameterType.ZombieKill:
                    rewardedView.mainIcon.sprite = killIcon;
                    break;
            }
            
            // Color is a struct, so alpha is changed on a copy and assigned back; every element
            // starts invisible so IEShow can fade it in.
            var color = header.color;
            color.a = 0;
            header.color = color;
            
            color = description.color;
            color.a = 0;
            description.color = color;

            color = rewardedView.mainIcon.color;
            color.a = 0;
            rewardedView.mainIcon.color = color;

            // Reward icons start at zero height and are grown back to 1 by AnimateScaleY in
            // SetRewardedValueView.
            rewardedView.firstPlaceReward.icon.transform.localScale = new Vector3(1, 0, 1);
            rewardedView.secondPlaceReward.icon.transform.localScale = new Vector3(1, 0, 1);
            rewardedView.thirdPlaceReward.icon.transform.localScale = new Vector3(1, 0, 1);

            // Values stay empty until each icon's scale tween completes and OnComplete fills them
            // in.
            rewardedView.firstPlaceReward.value.text = null;
            rewardedView.secondPlaceReward.value.text = null;
            rewardedView.thirdPlaceReward.value.text = null;
            
            color = progressView.icon.color;
            color.a = 0;
            progressView.icon.color = color;
            // The value text takes the icon's color, including its RGB, with alpha 0.
            progressView.value.color = color;
        }

        private void Show()
        {
            StartCoroutine(IEShow());
        }

        private IEnumerator IEShow()
        {
            var dest = AppData.GetSceneToLoad();

            // Menu and Tutorial loads show no briefing: the loader auto-opens the scene and every
            // element stays invisible from Init.
            if (dest == SceneType.Menu || dest == SceneType.Tutorial)
            {
                EventManager.SendAsyncLoaderStartAutoOpenScene();
                yield break;
            }
            
            // Timeline from start: header at 0.5 s, description at 1.0 s, progress at 1.2 s,
            // rewards at 1.4 s, loader start at 3.4 s.
            yield return new WaitForSeconds(0.5f);

            SetHeaderView();

            yield return new WaitForSeconds(0.5f);
            
            SetDescriptionView();
                
            yield return new WaitForSeconds(0.2f);
                
            SetProgressValueView();
            
            yield return new WaitForSeconds(0.2f);

            SetRewardedValueView();
            
            yield return new WaitForSeconds(2);
            
            EventManager.SendAsyncLoaderStart();
        }

        private void SetHeaderView()
        {
            var appendixToMission = string.Empty;

            // Survival and area-cleaning headers get no number; other types append the next
            // mission number, so 4 completed missions give Words.mission + " 5".
            switch (_missionCard.type)
            {
                case MissionType.SurvivalMode:
                case MissionType.AreaCleaning:
                    appendixToMission = string.Empty;
                    break;
                default:
                    appendixToMission = " " + (AppData.GetTotalMissionsCompleted() + 1);
                    break;
            }
            header.text = Words.mission + appendixToMission;
            AppUtilities.AnimateAlpha(header, 0, 1, 0.5f, 0);
        }

        private void SetDescriptionView()
        {
            description.text = AppUtilities.GetMissionDescriptionByType(_missionCard.type, _targetValue);
            AppUtilities.AnimateAlpha(description, 0, 1, 0.5f, 0);
        }

        private void SetRewardedValueView()
        {
            // Survival shows no rewards. Area cleaning also deactivates the progress root. Every
            // other type fades in the main icon and grows each place's icon with delays of 0, 0.3
            // and 0.6 s.
            switch (_missionCard.type)
            {
                case MissionType.SurvivalMode:
                    break;
                default:
                    if (_missionCard.type == MissionType.AreaCleaning)
                    {
                        progressView.root.SetActive(false);
                    }
                    
                    AppUtilities.AnimateAlpha(rewardedView.mainIcon, 0, 1, 0.5f, 0);
                    // The completion callback is the static action, which runs OnCompleteFirst,
                    // Second or Third to fill in that place's value.
                    AppUtilities.AnimateScaleY(rewardedView.firstPlaceReward.icon.gameObject, 0, 1, 0.5f, 0, LeanTweenType.easeInOutSine, onCompleteFirst);
                    AppUtilities.AnimateScaleY(rewardedView.secondPlaceReward.icon.gameObject, 0, 1, 0.5f, 0.3f, LeanTweenType.easeInOutSine, onCompleteSecond);
                    AppUtilities.AnimateScaleY(rewardedView.thirdPlaceReward.icon.gameObject, 0, 1, 0.5f, 0.6f, LeanTweenType.easeInOutSine, onCompleteThird);
                    break;
            }
        }

        private void SetProgressValueView()
        {
            switch (_missionCard.type)
            {
                // Here the target is shown as time: FormatTimeToString receives _targetValue × 10,
                // so a target of 6 is formatted from 60.
                case MissionType.MaximumKillsInXTime:
                    progressView.value.text = AppUtilities.FormatTimeToString(_targetValue * 10);
                    AppUtilities.AnimateAlpha(progressView.icon, 0, 1, 0.5f, 0);
                    AppUtilities.AnimateAlpha(progressView.value, 0, 1, 0.5f, 0);
                    break;
                // These types show no progress target; the icon and value remain at alpha 0.
                case MissionType.SurvivalMode:
                case MissionType.AreaCleaning:
                    break;
                default:
                    progressView.value.text = _targetValue.ToString();
                    AppUtilities.AnimateAlpha(progressView.icon, 0, 1, 0.5f, 0);
                    AppUtilities.AnimateAlpha(progressView.value, 0, 1, 0.5f, 0);
                    break;
            }
        }

        private void OnCompleteFirst()
        {
            OnComplete(rewardedView.firstPlaceReward.value, (int)_missionCard.missionRewards.firstResult.targetValue);
        }

        private void OnCompleteSecond()
        {
            OnComplete(rewardedView.secondPlaceReward.value, (int)_missionCard.missionRewards.secondResult.targetValue);
        }
        
        private void OnCompleteThird()
        {
            OnComplete(rewardedView.thirdPlaceReward.value, (int)_missionCard.missionRewards.thirdResult.targetValue);
        }

        /// <summary>
        /// Fades the value text in while setting it. For XKillsInMinimumTime rewards are times
        /// formatted from value × 10; for other types the integer is shown directly.
        /// </summary>
        private void OnComplete(Text text, int value)
        {
            AppUtilities.AnimateAlpha(text, 0, 1, 0.3f, 0);

            if (_missionCard.type == MissionType.XKillsInMinimumTime)
            {
                text.text = AppUtilities.FormatTimeToString(value * 10);
            }
            else
            {
                text.text = value.ToString();
            }
        }
    }
}
