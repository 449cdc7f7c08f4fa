/*
 * On a left click, casts a ray up to 100 units from the main camera. If the hit collider has an
 * AS_BulletHiter, it applies 999 damage to the parent CharacterDamage, with a force along the ray
 * scaled by killForce.
 */
using UnityEngine;

public class CameraClickKiller : MonoBehaviour
{
    public float killForce = 1000f;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100f))
            {
                var hiter = hit.collider.GetComponent<AS_BulletHiter>();
                if (hiter != null)
                {
                    hiter.GetComponentInParent<CharacterDamage>().ApplyDamage(999, ray.direction * killForce, hit.transform.position, 1);
                }
            }
        }
    }
}
