/*
 * Handles a bullet hitting a head. It finds the CharacterDamage above it at Start; on a hit it
 * raises a headshot alert and applies multiplied bullet damage.
 */
using UnityEngine;
using Game;

public class Hit_Head : AS_BulletHiter 
{
	CharacterDamage damageManager;
	
	public float DamageMult = 3f; // множитель урона
	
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
			EventManager.SendHeadShotAlert();
			int dmg = (int)(bullet.Damage * DamageMult);
			// This is tested before ApplyDamage, so it compares against health before the hit:
			// damage 10, multiplier 3, health 30 gives 30 >= 30, a kill.
			killShot = dmg >= damageManager.currentHealthValue;
			damageManager.ApplyDamage(dmg, bullet.transform.forward * bullet.HitForce, hit.transform.position, suffix);
		}
		
		AddAudio(hit.point);
		bool tmpBool;
		base.OnHit(hit, bullet, out tmpBool);
	}
}
