/*
 * Holds one clip pair per booster and plays the chosen clip as a one-shot on a shared AudioSource,
 * only while AppData reports sound enabled; other code reaches it through the static instance.
 */
using UnityEngine;

namespace Game.Effects
{
    /// <summary>
    /// Plays the start and end sound of each in-game booster.
    /// </summary>
    public class SoundBooster : MonoBehaviour
    {
        public static SoundBooster instance;

        public AudioSource audioSource;
        public AudioClip zombieDetectorOn, zombieDetectorOff;
        public AudioClip xRayOn, xRayOff;
        public AudioClip rageOn, rageOff;
        public AudioClip unlimitedAmmoOn, unlimitedAmmoOff;

        private void Awake()
        {
            // The last SoundBooster to wake becomes instance; calls before any Awake find it null.
            instance = this;
        }

        public void PlayZombieDetectorOn()
        {
            Play(zombieDetectorOn);
        }

        public void PlayZombieDetectorOff()
        {
            Play(zombieDetectorOff);
        }

        public void PlayXRayOn()
        {
            Play(xRayOn);
        }

        public void PlayXRayOff()
        {
            Play(xRayOff);
        }

        public void PlayRageOn()
        {
            Play(rageOn);
        }

        public void PlayRageOff()
        {
            Play(rageOff);
        }

        public void PlayUnlimitedAmmoOn()
        {
            Play(unlimitedAmmoOn);
        }

        public void PlayUnlimitedAmmoOff()
        {
            Play(unlimitedAmmoOff);
        }

        private void Play(AudioClip clip)
        {
            // The setting is read at each call, so toggling sound affects the next clip.
            if (AppData.IsSoundEnabled())
            {
                // PlayOneShot lets clips overlap instead of cutting off one still playing.
                audioSource.PlayOneShot(clip);
            }
        }
    }
}
