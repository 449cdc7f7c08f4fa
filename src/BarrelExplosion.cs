/*
 * Hides the barrel and shows its particle effect on Explode, then destroys this whole object four
 * seconds later.
 */
using UnityEngine;

public class BarrelExplosion : MonoBehaviour
{
    public GameObject particle;
    public GameObject barrel;
    void Awake()
    {
        particle.SetActive(false);
        barrel.SetActive(true);
    }

    public void Explode()
    {
        barrel.SetActive(false);
        particle.SetActive(true);
        Destroy(this.gameObject, 4f);
    }
}
