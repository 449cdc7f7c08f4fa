/*
 * Plays short UI and timer sound effects and keeps the saved sound on/off setting in step with the
 * settings button. Awake publishes the component in a static field so other code can reach it.
 * Start then reads the stored setting and raises the matching button enable or disable event.
 * Every play call goes through PlayRandomSound, which picks a clip at random from the item's list,
 * plays it on that item's own AudioSource, and does nothing while sounds are off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Each SoundManager whose Awake runs overwrites this, so the last one to wake is the one
    /// reached.
    /// </summary>
    public static SoundManager instance; 

    public bool soundsEnabled;

    [System.Serializable]
    public class AudioItem
    {
        public AudioSource audioSource;
        public AudioClip[] clips;
    }

    [Header("SOUNDS:")]
    public AudioItem buttonClick;
    public AudioItem switchClick;
    public AudioItem timerEmergency;
    public AudioItem timerEnd;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void Init()
    {
        soundsEnabled = AppData.IsSoundEnabled();

        if (soundsEnabled)
        {
            UI.EventManager.SendMenuSettingsSoundButtonEnable();
        }
        else
        {
            UI.EventManager.SendMenuSettingsSoundButtonDisable();
        }
    }

    void EnableSounds()
    {
        AppData.EnableSound();
        soundsEnabled = true;
        UI.EventManager.SendMenuSettingsSoundButtonEnable();
    }

    void DisableSounds()
    {
        AppData.DisableSound();
        soundsEnabled = false;
        UI.EventManager.SendMenuSettingsSoundButtonDisable();
    }

    /// <summary>
    /// Toggles from the value stored in AppData rather than the cached field, and each branch
    /// updates the store, the field and the button icon together.
    /// </summary>
    public void OnSoundButtonClick()
    {
        if (AppData.IsSoundEnabled())
        {
            DisableSounds();
        }
        else
        {
            EnableSounds();
        }
    }

    public void PlayButtonSound()
    {
        PlayRandomSound(buttonClick);
    }

    public void PlaySwitchSound()
    {
        PlayRandomSound(switchClick);
    }
    
    public void PlayTimerEmergency()
    {
        PlayRandomSound(timerEmergency);
    }
    
    public void PlayTimerEnd()
    {
        PlayRandomSound(timerEnd);
    }

    void PlayRandomSound(AudioItem ai)
    {
        if (soundsEnabled)
        {
            // Random.Range with int arguments excludes the upper bound, so with three clips the
            // index is 0, 1 or 2.
            ai.audioSource.PlayOneShot(ai.clips[Random.Range(0, ai.clips.Length)]);
        }
    }
}
