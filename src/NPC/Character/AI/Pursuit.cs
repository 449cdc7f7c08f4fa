/*
 * Sends the NPC running at the enemy and reports Pursuit back through the caller's state variable.
 */
using UnityEngine;

namespace NPC.Character.AI
{
    /// <summary>
    /// Runs to the target.
    /// </summary>
    public class Pursuit : Moving
    {
        public Pursuit(ref MovingController movingController, ref Transform self, MoveToTargetParams moveParams)
            : base(ref movingController, ref self, moveParams)
        { }

        public override void DoMove(Transform target, ref AIState state)
        {
            if (target == null)
            {
                return;
            }
            _movingController.SetRunSpeed();
            // The destination is fixed at the target's position now, so a moving target is
            // followed only by calling DoMove again.
            _movingController.SetDestination(target.position);
            state = AIState.Pursuit;
        }
    }
}
