// Stands in for the Unity engine: UnityEngine.AI. The navigation mesh is the scene's walkable ground
// (Engine.NavMeshBounds; open ground when unset): a destination past its edge ends on the edge, and an agent walks
// straight toward its destination at its speed each frame and stops within its stopping distance.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour, ITicking
    {
        Vector3 m_destination;
        bool m_hasPath;
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120;
        public float stoppingDistance { get; set; }
        public bool updateRotation { get; set; } = true;
        public int avoidancePriority { get; set; } = 50;
        public bool isStopped { get; set; }
        public bool pathPending => false;
        // Set by the game (e.g. from root motion); the agent's own walk does not read it.
        public Vector3 velocity { get; set; }
        public Vector3 desiredVelocity => m_hasPath && !isStopped && remainingDistance > stoppingDistance ? (m_destination - transform.position).normalized * speed : Vector3.zero;
        public Vector3 steeringTarget => m_hasPath ? m_destination : transform.position;
        public Vector3 nextPosition { get => transform.position; set => transform.position = value; }
        public float remainingDistance => m_hasPath ? Flat(m_destination - transform.position).magnitude : 0;
        // The agent walks on flat ground: a destination's height is ignored.
        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

        public Vector3 destination
        {
            get => m_hasPath ? m_destination : transform.position;
            set => SetDestination(value);
        }
        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
            m_destination = Engine.NavMeshBounds is Bounds ground ? Vector3.Min(Vector3.Max(target, ground.min), ground.max) : target;
            m_hasPath = true;
            return true;
        }

        internal override void OnLive(bool live) { if (!live) m_hasPath = false; }

        void ITicking.Tick()
        {
            if (!m_live || !m_hasPath || isStopped) return;
            var to = Flat(m_destination - transform.position);
            float dist = to.magnitude;
            if (dist <= Math.Max(stoppingDistance, 1e-4f)) return;
            var dir = to / dist;
            transform.position += dir * Math.Min(speed * Time.deltaTime, dist);
            if (updateRotation)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir), angularSpeed * Time.deltaTime);
        }
    }
}
