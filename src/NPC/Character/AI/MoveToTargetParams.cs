using System;

namespace NPC.Character.AI
{
    /// <summary>
    /// Movement tuning of the moving behaviours.
    /// </summary>
    [Serializable]
    public class MoveToTargetParams
    {
        /// <summary>
        /// How far past its own position a fleeing NPC runs, straight away from the enemy.
        /// </summary>
        public float escapeDistance = 10f;
        /// <summary>
        /// Radius of the random walks while idle.
        /// </summary>
        public float idleRadius = 5f;
    }
}
