/*
 * Wraps the NPC's Animator for movement, attack and damage animations. SetupAnimator must run
 * first: it caches this object's Animator and the spine bone, and the other methods use that
 * cache.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace NPC.Character
{
	public class AnimationController : MonoBehaviour
	{
		/// <summary>
		/// Holds an inclusive range, since callers add 1 to the exclusive upper bound of
		/// Random.Range; from 1, to 3 yields 1, 2 or 3.
		/// </summary>
		[Serializable]
		public class FromToInt
		{
			public int from;
			public int to;

			public FromToInt()
			{
				from = 1;
				to = 1;
			}
		}

		[NonSerialized]
		private Animator _animator;
		[NonSerialized]
		private Transform _spineBone;

		[SerializeField]
		public UnityEvent onAnimatorLoaded = new UnityEvent();

		public FromToInt attackTypeRange = new FromToInt();
		public FromToInt damageTypeRange = new FromToInt();

		public Animator animator { get { return _animator; } }
		public Transform spineBone { get { return _spineBone; } }

		public void SetupAnimator()
		{
			_animator = GetComponent<Animator>();

			// GetComponentsInChildren includes this object's own Animator, so the loop skips it.
			// The first other Animator gives its avatar to the root and is destroyed.
			var animators = GetComponentsInChildren<Animator>();
			foreach (var animator in animators)
			{
				if (animator != _animator)
				{
					_animator.avatar = animator.avatar;
					GameObject.Destroy(animator);
					break;
				}
			}

			_spineBone = _animator.GetBoneTransform(HumanBodyBones.Spine);

			onAnimatorLoaded.Invoke();
		}

        public void UpdateAnimator(float forwardAmount, float turnAmount, bool aim, bool onGround)
		{
			_animator.applyRootMotion = true;
			// While aiming, Forward and Turn are not updated and keep their last values; otherwise
			// they are damped over 0.1 seconds.
			if (!aim) 
			{
				_animator.SetFloat ("Forward", forwardAmount, 0.1f, Time.deltaTime);
				_animator.SetFloat ("Turn", turnAmount, 0.1f, Time.deltaTime);
			}
			_animator.SetBool("Aim", aim);
            _animator.SetBool("OnGround", onGround);
		}

        public void DisableAnimator()
        {
            _animator.enabled = false;
        }

        public void EnableAnimator()
        {
            _animator.enabled = true;
        }

		private void Idle()
		{
			
		}

		public void Attack(bool enemyKilled)
		{
			int attackType = UnityEngine.Random.Range(attackTypeRange.from, attackTypeRange.to + 1);

			_animator.SetBool("EnemyKilled", enemyKilled);
			_animator.SetInteger("AttackType", attackType);
			_animator.SetTrigger("Attack");
		}

		public void Damage()
		{
			int damageType = UnityEngine.Random.Range(damageTypeRange.from, damageTypeRange.to + 1);

			_animator.SetInteger("DamageType", damageType);
			_animator.SetTrigger("Damage");
        }
    }
}
