// Stands in for the third-party sniper-shooting kit's bullet.
using UnityEngine;

/// <summary>
/// The player's bullet: flies along its forward from pointShoot as a ray, hands the first hit
/// zone it meets to OnHit and runs the kill-cam on a kill shot.
/// </summary>
public class AS_Bullet : MonoBehaviour
{
    public Vector3 pointShoot;
    public float Damage = 50f;
    public float HitForce = 100f;
    public float Range = 1000f;

    /// <summary>
    /// Casts the ray from the bullet's position and removes the bullet.
    /// </summary>
    public void Fire()
    {
        pointShoot = transform.position;
        RaycastHit hit;
        if (Physics.Raycast(new Ray(pointShoot, transform.forward), out hit, Range))
        {
            var hiter = hit.collider.GetComponent<AS_BulletHiter>();
            if (hiter != null)
            {
                // Before OnHit: a kill there may end the mission, which stops counting hits.
                Game.EventManager.SendPlayerShotOnTarget();
                bool killShot;
                hiter.OnHit(hit, this, out killShot);
                if (killShot && ActionCamera.instance != null)
                {
                    ActionCamera.instance.SetTarget(hit.transform);
                }
            }
        }
        Destroy(gameObject);
    }
}
