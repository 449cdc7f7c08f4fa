/*
 * A mission type that adds nothing to Mission; its constructor only forwards card, host and
 * spawner.
 */
using UnityEngine;
using NPC;

namespace Game.Missions
{
    public class XKillsWithMinShots : Mission
    {
        public XKillsWithMinShots(MissionCard card, MonoBehaviour mb, NPCSpawner npcSpawner)
            : base(card, mb, npcSpawner)
        { }
    }
}
