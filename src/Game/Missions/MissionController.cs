using NPC;
using UnityEngine;

namespace Game.Missions
{
    /// <summary>
    /// Scene component: builds the mission of the current mission card and starts it on
    /// missionStart. The death of playerDamage (what the NPCs attack; may be empty) ends it.
    /// </summary>
    public class MissionController : MonoBehaviour
    {
        public NPCSpawner npcSpawner;
        public CharacterDamage playerDamage;

        private Mission _mission;

        private void Start()
        {
            var card = AppData.GetCurrentMissionCard();
            switch (card.type)
            {
                case MissionType.Tutorial:
                    _mission = new Tutorial(card, this, npcSpawner);
                    break;
                case MissionType.SurvivalMode:
                    _mission = new Survival(card, this, npcSpawner);
                    break;
                case MissionType.MaximumKillsInXTime:
                    _mission = new MaxKillsInTime(card, this, npcSpawner);
                    break;
                case MissionType.XKillsInMinimumTime:
                    _mission = new XKillsInMinTime(card, this, npcSpawner);
                    break;
                default:
                    // Area cleaning: kill the area's zombies with as few shots as possible.
                    _mission = new XKillsWithMinShots(card, this, npcSpawner);
                    break;
            }

            EventManager.missionStart += StartMission;
            if (playerDamage != null)
            {
                playerDamage.currentHealth.AddListener(OnPlayerHealth);
            }
        }

        private void OnDestroy()
        {
            EventManager.missionStart -= StartMission;
            if (_mission != null)
            {
                _mission.Stop();
            }
        }

        private void StartMission()
        {
            _mission.Start();
        }

        private void OnPlayerHealth(float value)
        {
            if (value <= 0f)
            {
                _mission.PlayerKilled();
            }
        }
    }
}
