using UnityEngine;
using NPC;

namespace Game.Missions
{
    /// <summary>
    /// Survival runs until what the NPCs attack is destroyed; its health bar is shown at the start.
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
        }
    }
}
