/*
 * Handles a bullet hitting the body. It applies bullet damage times DamageMult to the
 * CharacterDamage found above it at Start, then plays hit audio and runs the base handling.
 */
using UnityEngine;

namespace NPC.Character
{
	public class Hit_Body : AS_BulletHiter
	{
		CharacterDamage damageManager;
		
		public float DamageMult = 1; // множитель урона
		
		void Start ()
		{
			if (damageManager == null)
			{
				damageManager = transform.GetComponentInParent<CharacterDamage>();
			}
		}
		
		public override void OnHit(RaycastHit hit, AS_Bullet bullet, out bool killShot)
		{
			killShot = false;

			if (damageManager) 
			{
				int dmg = (int)(bullet.Damage * DamageMult);
			    // This is judged against health before ApplyDamage; the int cast truncates, so
			    // damage 7.9 becomes 7.
			    killShot = dmg >= damageManager.currentHealthValue;
                damageManager.ApplyDamage(dmg, bullet.transform.forward * bullet.HitForce, hit.transform.position, suffix);
            }
			
			AddAudio(hit.point);
			bool tmpBool;
			base.OnHit(hit, bullet, out tmpBool);
		}
	}
}
