using UnityEngine;

/// <summary>
/// Speaks the tutorial's voice lines, one clip per step.
/// </summary>
public class SoundVoice : MonoBehaviour
{
    public static SoundVoice instance;

    public AudioSource audioSource;
    /// <summary>
    /// Clip i is spoken at step i + 1.
    /// </summary>
    public AudioClip[] tutorialSteps;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Cuts off the line still playing; silent when sounds are off.
    /// </summary>
    public void PlayTutorialStep(int step)
    {
        audioSource.Stop();
        if (AppData.IsSoundEnabled())
        {
            audioSource.clip = tutorialSteps[step - 1];
            audioSource.Play();
        }
    }
}
