using UnityEngine;
using NPC;
using NPC.Vehicle;

namespace Game.Missions
{
    /// <summary>
    /// Survival runs until what the NPCs attack (the player or the vehicle) is destroyed; its
    /// health bar is shown at the start.
    /// </summary>
    public class Survival : Mission
    {
        public Survival(MissionCard card, MonoBehaviour mb, NPCSpawner npcSpawner)
            : base(card, mb, npcSpawner)
        { }

        public override void Start()
        {
            base.Start();
            UI.EventManager.SendShowSurvivalVehicleHealth();
            Object.FindObjectOfType<VehicleDamage>().currentHealth.AddListener(OnVehicleHealth);
        }

        private void OnVehicleHealth(float value)
        {
            if (value <= 0f)
            {
                PlayerKilled();
            }
        }
    }
}
