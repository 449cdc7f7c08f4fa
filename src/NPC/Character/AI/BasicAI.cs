/*
 * Drives an NPC's perception and movement. Init caches components, turns enemy races into tags and
 * picks an Escape or Pursuit moving behaviour; it must run before the first tick, half a second
 * after enabling, because ProcessActions uses what it sets. Every half second ProcessActions finds
 * the nearest visible enemy with SeeEnemy, then moves and attacks, keeps chasing from memory for
 * rememberEnemyTime seconds, or idles. Update turns zombies toward their movement direction each
 * frame. Attack animations call Hit to deal fixed damage, and the static all list tracks every
 * enabled instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NPC.Character.AI
{
	public class BasicAI : MonoBehaviour
	{
		public NPCRace type;
		public int id;

		// common fields
		public AIType aiType;
		/// <summary>
		/// Init converts these into tag strings, and SeeEnemy searches the scene for objects
		/// carrying those tags.
		/// </summary>
		public List<NPCRace> enemyRaces;
		public float attackDistance = 1f;
		/// <summary>
		/// SearchMagnetObjects looks up this tag, and SetBehaviourAI stores the result in
		/// magnetObjects every time it runs.
		/// </summary>
		public string magnetObjectTag = "Magnet";

        public MoveToTargetParams moveToTargetparams = new MoveToTargetParams();

        public AIState state;

        /// <summary>
        /// This list is shared by all instances: OnEnable adds an instance and OnDisable removes
        /// it.
        /// </summary>
        public static List<BasicAI> all = new List<BasicAI>();

        protected List<string> enemyTags;
		protected Moving _movingBehaviour;
        protected MovingController _movingController;
        protected AnimationController _animController;

        /// <summary>
        /// Holds the hit transform of the last enemy seen; it keeps that value after the enemy
        /// leaves view.
        /// </summary>
        public Transform _target;
        /// <summary>
        /// Moving behaviours steer toward this point: the spine bone for NPC targets, otherwise the
        /// hit transform itself.
        /// </summary>
        protected Transform _targetBone;
        protected CharacterDamage _targetCharacterDamage;
        protected Transform _transform;
		protected Vector3 _destinationPoint;
		/// <summary>
		/// Counts the seconds the remembered enemy has been out of sight; RememberTarget resets it
		/// to zero.
		/// </summary>
		protected float _memoryTime;
		public float rememberEnemyTime = 5f; // Look around memory: enemy in 5 seconds memorize
		public float viewDistance = 10f; // Zombie view distance to enemy
		protected bool _rememberEnemy;

		protected float _lookRotationSpeed;
		protected bool _lookRotate;

		/// <summary>
		/// Starts at infinity, so CanAttack gives false until some enemy has been hit by a view
		/// ray: the distance is infinite and never below attackDistance.
		/// </summary>
		protected Vector3 _targetRaycastHitPoint = Vector3.one * Mathf.Infinity;

		//View settings
		protected Transform _headTransform;
		protected Ray _ray;
		protected RaycastHit _hit;
		LayerMask _ignoreLayer;

        GameObject[] magnetObjects;
        
        Coroutine _updateCor;

        public virtual void Init()
		{
			_transform = transform;
            _movingController = GetComponent<MovingController>();
            _animController = GetComponent<AnimationController>();
            enemyTags = AppUtilities.ConvertEnumToString(enemyRaces);
			_lookRotationSpeed = GetLookRotationSpeed ();

			// Ignoring self layer in raycast view
			_ignoreLayer = ~ (1 << gameObject.layer);

            // SeeEnemy measures the view angle from the head's forward; without a head it takes
            // the angle as 0, so every direction counts as in view.
            _headTransform = _animController.animator.GetBoneTransform(HumanBodyBones.Head);

            SetBehaviourAI (aiType);
		}

        protected virtual void OnEnable()
        {
            // A handle is kept so OnDisable can stop exactly this loop; a re-enable then starts a
            // fresh one.
            _updateCor = StartCoroutine(IEUpdate());
            all.Add(this);
        }

        protected virtual void OnDisable()
        {
            if (_updateCor != null)
            {
                StopCoroutine(_updateCor);
                _updateCor = null;
            }
            all.Remove(this);
        }

        public void SetMoveToTargetParams(MoveToTargetParams newParams)
        {
            moveToTargetparams = newParams;
        }

		protected GameObject[] SearchMagnetObjects ()
		{
			return GameObject.FindGameObjectsWithTag (magnetObjectTag);
		}
        
		/// <summary>
		/// Apathetic and Normal both get Escape, and Aggressive gets Pursuit; any other value
		/// leaves the previous behaviour in place. Civilians do not look-rotate and zombies do,
		/// while other races keep the old flag.
		/// </summary>
		protected void SetBehaviourAI(AIType behaviourType)
		{
			magnetObjects = SearchMagnetObjects ();
			switch (behaviourType) 
			{
			case AIType.Apathetic:
				_movingBehaviour = new Escape (ref _movingController, ref _transform, moveToTargetparams);
				break;
			case AIType.Normal:
				_movingBehaviour = new Escape (ref _movingController, ref _transform, moveToTargetparams);
				break;
			case AIType.Aggressive:
				_movingBehaviour = new Pursuit (ref _movingController, ref _transform, moveToTargetparams);
				break;
			}

			switch (type) 
			{
			case NPCRace.Civilian:
				_lookRotate = false;
				break;
			case NPCRace.Zombie:
				_lookRotate = true;
				break;
			}
		}

		protected virtual void Update ()
		{
			// Slerp moves a fraction speed times deltaTime of the remaining turn each frame; a
			// zombie at speed 1 and 60 fps covers about 1/60. The tiny up offset keeps the look
			// vector non-zero when the controller reports no direction.
			if (_lookRotate)
				transform.rotation = Quaternion.Slerp (transform.rotation, 
				                                       Quaternion.LookRotation (_movingController.GetDirection() + Vector3.up * 0.001f), 
				                                       _lookRotationSpeed * Time.deltaTime);


            Debug.DrawRay(_ray.origin, _ray.direction, Color.red);
        }

		protected virtual System.Collections.IEnumerator IEUpdate ()
		{
            // This same delay both spaces the decisions and advances the memory timer in
            // ProcessActions.
            float delay = 0.5f;
            while (true) 
			{
				yield return new WaitForSeconds (delay);
                ProcessActions(delay);
			}
		}

		protected virtual void ProcessActions (float delay)
		{
            bool enemySeen = SeeEnemy();
            bool canAttack = CanAttack();
            // The stopping distance goes back to default on every tick and switches to the attack
            // distance only in the attack branch.
            _movingController.SetDefaultStoppingDistance();

            // In range, Apathetic and Normal only move; only Aggressive also starts an attack.
            if (enemySeen && canAttack) //обработка атаки противника
            {
                _movingController.SetAttackStoppingDistance();
                switch (aiType)
                {
                    case AIType.Apathetic:
                    case AIType.Normal:
                        _movingBehaviour.DoMove(_targetBone, ref state);
                        break;
                    case AIType.Aggressive:
                        _movingBehaviour.DoMove(_targetBone, ref state);
                        DoAttack();
                        break;
                }

                RememberTarget();
            }
            else if (enemySeen && !canAttack) //противник видим но слишком далеко для атаки
            {
                _movingBehaviour.DoMove(_targetBone, ref state);
                RememberTarget();
            }
            else if (!enemySeen && _rememberEnemy) //противник увиден но скрылся из поля зрения
            {
                _movingBehaviour.DoMove(_targetBone, ref state);
                // With the defaults, rememberEnemyTime 5 and delay 0.5, the NPC keeps chasing for
                // 10 unseen ticks before BreakMove.
                _memoryTime += delay; // increase time of remember
                if (_memoryTime >= rememberEnemyTime) //если память о противнике иссякла - началась идле
                {
                    _rememberEnemy = false;
                    _movingBehaviour.BreakMove(_targetBone);
                }
            }
            else if (!enemySeen) //противник не увиден - идле
            {
                DoIdle();
            }
        }

        protected virtual bool SeeEnemy()
        {
            bool result = false;
            List<GameObject> objects = new List<GameObject>();
            for (int i = 0; i < enemyTags.Count; i++)
            {
                // The candidate list is rebuilt with scene-wide tag searches on every call.
                GameObject[] targets = GameObject.FindGameObjectsWithTag(enemyTags[i]);

                if (targets == null)
                    continue;

                foreach (GameObject target in targets)
                    objects.Add(target);
            }

            if (objects.Count == 0)
                return false;

            float rayDistanceToEnemy = 0;
            float minRayDistanceToEnemy = float.MaxValue;

            Transform targetTransform = null;
            Vector3 targetVector = Vector3.zero;

            foreach (GameObject go in objects)
            {
                // The direction is flattened, so both the view angle and the ray stay horizontal.
                targetVector = go.transform.position - transform.position;
                targetVector.y = 0;

                float RayAngle = (_headTransform != null) ? Vector3.Angle(targetVector, _headTransform.forward) : 0f;

                // The ray starts one unit above the NPC's origin and reaches at most viewDistance.
                _ray = new Ray(transform.position + Vector3.up, targetVector);
                rayDistanceToEnemy = Vector3.Distance(go.transform.position, transform.position);
                bool raycast = Physics.Raycast(_ray, out _hit, viewDistance);

                // An enemy counts if it lies within 90 degrees of the head's forward, or at any
                // angle closer than a quarter of viewDistance (2.5 at the default 10).
                if (RayAngle < 90 || rayDistanceToEnemy < viewDistance / 4)
                {
                    // The first thing the ray hits must be exactly this object's transform, so
                    // anything in between blocks sight. Among the enemies that pass, the nearest
                    // by 3D distance wins.
                    if (rayDistanceToEnemy < viewDistance && rayDistanceToEnemy < minRayDistanceToEnemy && _hit.transform == go.transform)
                    {
                        minRayDistanceToEnemy = rayDistanceToEnemy;
                        targetTransform = _hit.transform;
                        _targetRaycastHitPoint = _hit.point;
                    }
                }
            }

            if (targetTransform != null)
            {
                _target = targetTransform;

                _targetCharacterDamage = _target.GetComponentInParent<CharacterDamage>();
                // When the target has no parent or no CharacterDamage, _targetBone keeps its
                // previous value.
                if (_target.parent && _targetCharacterDamage)
                {
                    if(_targetCharacterDamage is NPCCharacterDamage) 
                    {
                        _targetBone = ((NPCCharacterDamage)_targetCharacterDamage).animController.spineBone;
                    }
                    else if (_targetCharacterDamage is Vehicle.VehicleDamage)
                    {
                        // The damage reference is replaced with the VehicleDamage on the hit
                        // transform itself rather than the one found among its parents.
                        _targetCharacterDamage = _target.GetComponent<Vehicle.VehicleDamage>();
                        _targetBone = targetTransform;
                    }
                    else
                    {
                        _targetBone = targetTransform;
                    }
                }

                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        protected virtual bool CanAttack() //дистанция до противника ближе дистанции атаки
        {
            // This measures to the last recorded ray hit point, not to the target's current
            // position, so the point can be stale after the enemy moves.
            return (Vector3.Distance(transform.position, _targetRaycastHitPoint) < attackDistance);
        }

        protected virtual void DoAttack()
        {
            state = AIState.Attack;

            if (_targetCharacterDamage != null)
            {
                // The animator is told whether the target is already dead, which picks the attack
                // variant.
                _animController.Attack(_targetCharacterDamage.IsKilled());
            }
            else
            {
                _animController.Attack(false);
            }
        }
        
        //вызывается по анимационному эвенту из анимаций атаки: размах руками анимаций и нанесение урона
        public void Hit()
        {            
            if (_target != null && CanAttack() && _targetCharacterDamage != null) 
			{
				// The damage is always 20, with no force and suffix 0; in NPCCharacterDamage.Kill,
				// suffix 0 means no kill event is raised.
				_targetCharacterDamage.ApplyDamage(20, Vector3.zero, _transform.position, 0);
			}
		}

		protected virtual void DoIdle()
		{
			state = AIState.Idle;
			// Actions perfomed only if IDLE direction of movment has changed and IDLE action ended (wait some time)
			if (_movingController.CanSwitchDirection()) 
				_movingBehaviour.IdleMove ();
		}

		protected virtual void RememberTarget()
		{
			_rememberEnemy = true;
			_memoryTime = 0;
		}

		/// <summary>
		/// Civilians get 3, zombies 1, and any other race 0, which stops the turning.
		/// </summary>
		protected virtual float GetLookRotationSpeed()
		{
			float lookRotationSpeed = 0f;

			switch (type) {
			case NPCRace.Civilian:
				lookRotationSpeed = 3f;
				break;
			case NPCRace.Zombie:
				lookRotationSpeed = 1f;
				break;
			}

			return lookRotationSpeed;
		}
	}
}
