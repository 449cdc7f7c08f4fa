using UnityEngine;

public class Weapon : MonoBehaviour
{
    public int speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rotates by speed degrees per frame around y, so turn rate depends on frame rate.
        transform.Rotate(0, speed, 0);
    }

}
