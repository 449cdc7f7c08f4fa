/*
 * Handles a bullet hitting a barrel: it sets off the linked explosion if one is assigned, plays
 * hit audio and runs the base hit handling.
 */
using UnityEngine;
using UnityEngine.Events;

public class Hit_Barrel : AS_BulletHiter 
{
	public BarrelExplosion explosion;
	
	public override void OnHit(RaycastHit hit, AS_Bullet bullet, out bool killShot)
	{
		if(explosion) {
            explosion.Explode ();
        }
		// A barrel hit is never reported as a kill.
		killShot = false;
        AddAudio (hit.point);
        bool tmpBool;
        base.OnHit(hit, bullet, out tmpBool);
    }
    
}
