using UnityEngine;

/// <summary>
/// The menu's one door to sound and music: the settings toggles go through it to SoundManager
/// and MusicManager.
/// </summary>
public class MediaController : MonoBehaviour
{
    public static MediaController instance;

    private void Awake()
    {
        instance = this;
    }

    public void OnSoundButtonClick()
    {
        SoundManager.instance.OnSoundButtonClick();
    }

    public void OnMusicButtonClick()
    {
        UI.Settings.MusicManager.instance.OnMusicButtonClick();
    }
}
