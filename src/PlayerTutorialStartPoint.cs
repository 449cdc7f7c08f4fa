using UnityEngine;

/// <summary>
/// Where the player starts in the tutorial scene; its instance is set only while that scene is
/// open, which tells the mission cut-scene to stand aside.
/// </summary>
public class PlayerTutorialStartPoint : MonoBehaviour
{
    public static PlayerTutorialStartPoint instance;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        PlayerObject.instance.transform.position = transform.position;
        PlayerObject.instance.transform.rotation = transform.rotation;
    }

    private void OnDestroy()
    {
        instance = null;
    }
}
