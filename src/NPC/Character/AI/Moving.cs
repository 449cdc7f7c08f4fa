using UnityEngine;

namespace NPC.Character.AI
{
    /// <summary>
    /// How an NPC moves relative to a target, steering through its MovingController. A null
    /// target (none seen yet) is ignored.
    /// </summary>
    public abstract class Moving
    {
        protected MovingController _movingController;
        protected Transform _transform;
        protected MoveToTargetParams _params;

        protected Moving(ref MovingController movingController, ref Transform self, MoveToTargetParams moveParams)
        {
            _movingController = movingController;
            _transform = self;
            _params = moveParams;
        }

        public abstract void DoMove(Transform target, ref AIState state);

        /// <summary>
        /// The target is forgotten: back to walking.
        /// </summary>
        public void BreakMove(Transform target)
        {
            _movingController.SetWalkSpeed();
        }

        /// <summary>
        /// Walks to a random point within idleRadius.
        /// </summary>
        public void IdleMove()
        {
            Vector2 offset = Random.insideUnitCircle * _params.idleRadius;
            _movingController.SetWalkSpeed();
            _movingController.SetDestination(_transform.position + new Vector3(offset.x, 0f, offset.y));
        }
    }
}
