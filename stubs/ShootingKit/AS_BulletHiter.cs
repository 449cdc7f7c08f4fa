// Stands in for the third-party sniper-shooting kit's hit zone.
using UnityEngine;

/// <summary>
/// A collider the player's bullet can strike; derived zones turn the hit into damage.
/// </summary>
public class AS_BulletHiter : MonoBehaviour
{
    /// <summary>
    /// Passed on with the damage; above zero means the player caused it.
    /// </summary>
    public int suffix = 1;
    public AudioClip[] Sounds = new AudioClip[0];

    public virtual void OnHit(RaycastHit hit, AS_Bullet bullet, out bool killShot)
    {
        killShot = false;
    }

    /// <summary>
    /// Plays one of Sounds at the hit point, if sounds are on.
    /// </summary>
    public void AddAudio(Vector3 point)
    {
        if (Sounds.Length > 0 && AppData.IsSoundEnabled())
        {
            AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], point);
        }
    }
}
