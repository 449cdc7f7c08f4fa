/*
 * Sets a run away from the enemy through the MovingController and reports Escape back through the
 * caller's state variable.
 */
using UnityEngine;

namespace NPC.Character.AI
{
    /// <summary>
    /// Runs straight away from the target, escapeDistance past its own position.
    /// </summary>
    public class Escape : Moving
    {
        public Escape(ref MovingController movingController, ref Transform self, MoveToTargetParams moveParams)
            : base(ref movingController, ref self, moveParams)
        { }

        public override void DoMove(Transform target, ref AIState state)
        {
            if (target == null)
            {
                return;
            }
            Vector3 away = _transform.position - target.position;
            // Flattening keeps the run on the ground. Self at (0,0,0) and enemy at (3,5,4) give
            // (-3,0,-4), normalized to (-0.6,0,-0.8), which times 10 is a destination of
            // (-6,0,-8).
            away.y = 0f;
            _movingController.SetRunSpeed();
            _movingController.SetDestination(_transform.position + away.normalized * _params.escapeDistance);
            state = AIState.Escape;
        }
    }
}
