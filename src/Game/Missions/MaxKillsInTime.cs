/*
 * Adds nothing to Mission; the card's goal and reward tiers alone drive it.
 */
using UnityEngine;
using NPC;

namespace Game.Missions
{
    public class MaxKillsInTime : Mission
    {
        public MaxKillsInTime(MissionCard card, MonoBehaviour mb, NPCSpawner npcSpawner)
            : base(card, mb, npcSpawner)
        { }
    }
}
