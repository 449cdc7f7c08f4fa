using System.Collections;
using Game.Effects;
using NPC;
using NPC.Character.AI;
using UnityEngine;

namespace Game.Missions
{
    /// <summary>
    /// Runs one mission by its card: the goal (progressParam) ends it, the rewarded parameter picks
    /// the place among the three result tiers. Counts time (tenths of a second), kills, civilian
    /// kills, headshots, shots and hits, reports them to the HUD, and at the end saves the stats
    /// and sends the game result.
    /// </summary>
    public abstract class Mission
    {
        private const int ExperiencePerKill = 10;

        protected MissionCard _card;
        protected MonoBehaviour _mb;
        protected Timer _timer = new Timer();

        protected int _time;
        protected int _kills;
        protected int _civilianKills;
        protected int _headshots;
        protected int _shots;
        protected int _hits;
        protected int _killMoney;
        protected bool _headshot;
        protected bool _ended;

        private DoubleBonusController _doubleBonus;

        public Mission(MissionCard card, MonoBehaviour mb, NPCSpawner npcSpawner)
        {
            _card = card;
            _mb = mb;
        }

        protected ParameterType goal { get { return _card.progressParam.param; } }
        protected int target { get { return (int)_card.GetProgressTargetValue(); } }

        /// <summary>
        /// A time goal counts down from its target (0 = no limit); otherwise time counts up, and
        /// when the rewarded time is "less is better" the timer ends at the third tier, failing the
        /// mission.
        /// </summary>
        public virtual void Start()
        {
            _doubleBonus = Object.FindObjectOfType<DoubleBonusController>();

            if (goal == ParameterType.TimeSeconds && target > 0)
            {
                _timer.Init(TimerType.CountDown, target);
            }
            else if (_card.missionRewards.rewardedParam == ParameterType.TimeSeconds && LessIsBetter(ParameterType.TimeSeconds))
            {
                _timer.Init(TimerType.CountUp, 0, (int)_card.missionRewards.thirdResult.targetValue);
            }
            else
            {
                _timer.Init(TimerType.CountUp, 0);
            }
            _timer.currentTimeEvent += OnTime;
            _timer.timerEnd += OnTimerEnd;
            _timer.Start(_mb);

            EventManager.zombieKillObject += OnZombieKill;
            EventManager.civilianKillAlert += OnCivilianKill;
            EventManager.headShotAlert += OnHeadShot;
            EventManager.playerShot += OnShot;
            EventManager.playerShotOnTarget += OnShotOnTarget;

            EventManager.SendZombieKillsCount(0);
            EventManager.SendShotsValue(0);
            if (goal == ParameterType.ShotsCount)
            {
                EventManager.SendShotsLeftValue(target);
            }
        }

        /// <summary>
        /// Stops counting without a result (also when the scene closes mid-mission).
        /// </summary>
        public void Stop()
        {
            _timer.Reset(_mb);
            _timer.currentTimeEvent -= OnTime;
            _timer.timerEnd -= OnTimerEnd;

            EventManager.zombieKillObject -= OnZombieKill;
            EventManager.civilianKillAlert -= OnCivilianKill;
            EventManager.headShotAlert -= OnHeadShot;
            EventManager.playerShot -= OnShot;
            EventManager.playerShotOnTarget -= OnShotOnTarget;
        }

        /// <summary>
        /// What the NPCs attack died: survival ends with the place reached, any other mission fails.
        /// </summary>
        public void PlayerKilled()
        {
            End(_card.type != MissionType.SurvivalMode);
        }

        private void OnTime(int time, int frequency)
        {
            _time = time;
            EventManager.SendMissionTimeCount(time, frequency, _timer.type);
        }

        private void OnTimerEnd()
        {
            End(_timer.type == TimerType.CountUp);
        }

        private void OnShot()
        {
            _shots++;
            _headshot = false;
            EventManager.SendShotsValue(_shots);

            if (goal == ParameterType.ShotsCount)
            {
                EventManager.SendShotsLeftValue(target - _shots);
                if (_shots >= target)
                {
                    _mb.StartCoroutine(IEEndAfterLastShot());
                }
            }
        }

        /// <summary>
        /// Gives the last bullet time to land before the mission ends.
        /// </summary>
        private IEnumerator IEEndAfterLastShot()
        {
            yield return new WaitForSeconds(1f);
            End(false);
        }

        private void OnShotOnTarget()
        {
            _hits++;
        }

        /// <summary>
        /// Sent before the damage of the same bullet, so a kill right after it is a headshot kill.
        /// </summary>
        private void OnHeadShot()
        {
            _headshots++;
            _headshot = true;
        }

        /// <summary>
        /// Pays the zombie's kill or headshot money, doubled while the double bonus runs.
        /// </summary>
        private void OnZombieKill(GameObject zombie)
        {
            _kills++;
            var settings = AppData.GetZombieSettings((ZombieType)zombie.GetComponent<BasicAI>().id);
            int multiplier = _doubleBonus != null ? _doubleBonus.multiplier : 1;
            _killMoney += (_headshot ? settings.moneyForHeadshot : settings.moneyForKill) * multiplier;
            _headshot = false;
            EventManager.SendZombieKillsCount(_kills);

            if (goal == ParameterType.ZombieKill && _kills >= target)
            {
                End(false);
            }
        }

        /// <summary>
        /// A civilian-kill goal is the most civilians that may die.
        /// </summary>
        private void OnCivilianKill()
        {
            _civilianKills++;

            if (goal == ParameterType.CivilianKill && _civilianKills > target)
            {
                End(true);
            }
        }

        protected int GetAccuracy()
        {
            return _shots > 0 ? _hits * 100 / _shots : 0;
        }

        protected int GetValue(ParameterType param)
        {
            switch (param)
            {
                case ParameterType.TimeSeconds:
                    return _time / Timer.frequency;
                case ParameterType.ShotsCount:
                    return _shots;
                case ParameterType.ZombieKill:
                    return _kills;
                case ParameterType.CivilianKill:
                    return _civilianKills;
                case ParameterType.ShotAccuracyPercent:
                    return GetAccuracy();
            }
            return 0;
        }

        /// <summary>
        /// Fewer shots, civilian kills or seconds rank higher; in survival longer time ranks higher.
        /// </summary>
        protected bool LessIsBetter(ParameterType param)
        {
            return param == ParameterType.ShotsCount || param == ParameterType.CivilianKill ||
                   (param == ParameterType.TimeSeconds && _card.type != MissionType.SurvivalMode);
        }

        /// <summary>
        /// Ends once: stops the NPCs and the HUD, saves the stats and sends the result. Completed
        /// means not failed and at least the third tier reached (place 1-3, else 0); tier rewards
        /// are paid only then, kill money always. The tutorial never ends here: its own flow finishes the scene.
        /// </summary>
        protected void End(bool failed)
        {
            if (_ended || _card.type == MissionType.Tutorial)
            {
                return;
            }
            _ended = true;
            Stop();
            EventManager.SendStopZombies();

            UI.EventManager.SendHideTopBar();
            UI.EventManager.SendHideAimBar();
            UI.EventManager.SendHideShotBut();
            UI.EventManager.SendHideReloadBut();
            UI.EventManager.SendHideVoiceBar();

            var rewards = _card.missionRewards;
            var tiers = new[] { rewards.firstResult, rewards.secondResult, rewards.thirdResult };
            int value = GetValue(rewards.rewardedParam);
            bool less = LessIsBetter(rewards.rewardedParam);
            int place = 0;
            for (int i = 0; i < tiers.Length && place == 0 && !failed; i++)
            {
                if (less ? value <= tiers[i].targetValue : value >= tiers[i].targetValue)
                {
                    place = i + 1;
                }
            }
            bool completed = place > 0;

            AppData.AddTotalZombieKillsCount(_kills);
            AppData.AddTotalShotsCount(_shots);
            AppData.AddTotalShotsOnTargetCount(_hits);
            if (completed && _card.type != MissionType.SurvivalMode)
            {
                AppData.AddTotalMissionsCompleted();
            }

            EventManager.SendGameResult(new AppData.GameResult
            {
                completed = completed,
                place = place,
                experience = _kills * ExperiencePerKill,
                zombieKills = _kills,
                headshots = _headshots,
                shotAccuracy = GetAccuracy(),
                totalMoney = (completed ? tiers[place - 1].moneyAward : 0) + _killMoney,
                totalGold = completed ? tiers[place - 1].coinAward : 0
            });
        }
    }
}
