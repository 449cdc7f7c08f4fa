/*
 * Drives an NPC's animated walking and running along a NavMeshAgent path. Each Update first eases
 * the current speed toward the walk or run target, then gives the locomotion a speed and a turn
 * angle taken from the agent's desired velocity. OnAnimatorMove then writes the animator's root
 * motion back into the agent's velocity and the transform's rotation, so the animation moves and
 * turns the body. Start reads the animator of the AnimationController fetched in Awake. While
 * enabled, the component listens for a global stop event; the handler clears _canMove, and nothing
 * in this class sets it back.
 */
using System;
using NPC.Character;
using UnityEngine;
using UnityEngine.AI;



namespace NPC.Character
{
    public class MovingController : MonoBehaviour
    {
        #region Data
        public float walkSpeed = 1f;
        public float runSpeed = 4f;
        
        protected float _currentSpeed;
        protected float _targetSpeed;
        /// <summary>
        /// Random factor between 0.8 and 1.2, picked once per instance in Awake, so agents on the
        /// same path move at slightly different speeds.
        /// </summary>
        protected float _speedMultiplier;

        protected NavMeshAgent _agent;
        protected AnimationController _animController;
        protected Locomotion _locomotion;
        protected float _curSpeed;

        protected bool _canMove = true;

        #endregion
        
        #region Unity_API
        void Awake()
        {
            _agent = GetComponent<NavMeshAgent>();
            // Rotation comes from the animator's root rotation in OnAnimatorMove, not from the
            // agent.
            _agent.updateRotation = false;
            _animController = GetComponent<AnimationController>();
            _speedMultiplier = UnityEngine.Random.Range(0.8f, 1.2f);
            // _currentSpeed starts at 0, so LerpSpeed eases the NPC up to walkSpeed over the first
            // frames.
            SetWalkSpeed();
        }

        void Start()
        {
            _locomotion = new Locomotion(_animController.animator);
            _agent.avoidancePriority = UnityEngine.Random.Range(0, 100);
        }

        void OnEnable()
        {
            Game.EventManager.stopZombies += Stop;
        }

        void OnDisable()
        {
            Game.EventManager.stopZombies -= Stop;
        }
        #endregion
        
        #region API
        public void SetDefaultStoppingDistance()
        {
            _agent.stoppingDistance = 1f;
        }

        public void SetAttackStoppingDistance()
        {
            _agent.stoppingDistance = 0.1f;
        }

        public void SetDestination(Vector3 targetPosition)
        {
            // Skips assigning an unchanged destination, since each assignment asks the agent to
            // plan a new path.
            if (_agent.destination == targetPosition)
            {
                return;
            }
            if (_agent.enabled)
            {
                _agent.destination = targetPosition;
            }
        }
        
        public void SetWalkSpeed()
        {
            _targetSpeed = walkSpeed;
        }

        public void SetRunSpeed()
        {
            _targetSpeed = runSpeed;
        }
        #endregion
        
        #region Private_Methods
        protected void DoMotion()
        {
            if (_agent.enabled)
            {
                if (AgentDone() || !_canMove)
                {
                    _locomotion.Do(0, 0);
                }
                else
                {
                    // Example: a desired velocity of magnitude 2, _currentSpeed 1 and multiplier
                    // 1.1 give 2.2.
                    float scaledSpeed = _agent.desiredVelocity.magnitude * _currentSpeed * _speedMultiplier;
                    // Smooths toward the scaled speed at 3 × deltaTime per frame, about 5% of the
                    // gap at 60 fps.
                    _curSpeed = Mathf.Lerp(_curSpeed, scaledSpeed, 3f * Time.deltaTime);
                    Vector3 localDesiredVelocity = Quaternion.Inverse(transform.rotation) * _agent.desiredVelocity;
                    // Angle of the desired direction in the NPC's own frame: 0 is straight ahead,
                    // 90 is to the right, ±180 is behind.
                    float angle = Mathf.Atan2(localDesiredVelocity.x, localDesiredVelocity.z) * Mathf.Rad2Deg;
                    _locomotion.Do(_curSpeed, angle);
                }
            }
        }

        private void LerpSpeed()
        {
            // Eases toward the target speed at 1 × deltaTime, three times slower than the
            // smoothing in DoMotion.
            _currentSpeed = Mathf.Lerp(_currentSpeed, _targetSpeed, 1f * Time.deltaTime);
        }

        private void OnAnimatorMove()
        {
            // Skips frames where time is paused or deltaTime is zero, which would otherwise divide
            // by zero below.
            if (_animController.animator != null && Time.timeScale != 0 && Time.deltaTime != 0)
            {
                _agent.velocity = _animController.animator.deltaPosition / Time.deltaTime;
                transform.rotation = _animController.animator.rootRotation;
            }

        }
        
        protected bool AgentDone()
        {
            // While a path is still being computed, remainingDistance does not yet refer to the
            // new destination, so the NPC is not treated as arrived.
            return !_agent.pathPending && AgentStopping();
        }

        protected bool AgentStopping()
        {
            return _agent.remainingDistance <= _agent.stoppingDistance;
        }
        
        public bool CanSwitchDirection()
        {
            if (!_agent.enabled)
            {
                return false;
            }
            // Allows a new direction only within 3 units of the current destination.
            return _agent.remainingDistance <= 3;
        }

        public Vector3 GetDirection()
        {
            // Defaults to the agent's facing; it is replaced by the horizontal vector toward the
            // next path corner only while the agent is still travelling.
            Vector3 direction = _agent.transform.rotation * Vector3.forward;
            if (_agent.enabled && !AgentDone())
            {
                Vector3 targetDir = _agent.steeringTarget - _agent.nextPosition;
                if (targetDir != Vector3.zero)
                {
                    direction = targetDir;
                    direction.y = 0;
                }
            }

            return direction;
        }
        
        private void Stop()
        {
            _canMove = false;
        }
        #endregion
        
        #region Unity_API
        /// <summary>
        /// LerpSpeed runs before DoMotion so each frame's motion uses the freshly eased speed.
        /// </summary>
        void Update()
        {
            LerpSpeed();
            DoMotion();
        }
        #endregion
    }
}
