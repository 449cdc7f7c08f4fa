using UnityEngine;

/// <summary>
/// The player in the scene: carries the Rigidbody, the look and the guns.
/// </summary>
public class PlayerObject : MonoBehaviour
{
    public static PlayerObject instance;

    private void Awake()
    {
        instance = this;
    }
}
