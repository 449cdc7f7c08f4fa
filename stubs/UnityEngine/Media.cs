// Stands in for the Unity engine: audio (AudioSource keeps its state and its play time runs with the frames; no
// sound is made) and ParticleSystem (no particles are simulated or drawn).
using System;

namespace UnityEngine
{
    public enum FFTWindow { Rectangular }

    public class AudioClip : Object
    {
        // Blank clips last a minute, so music that checks its end has one.
        public float length { get; set; } = 60;
    }

    public class AudioListener : Behaviour { }

    // Plays on awake and does not loop, as the game's sources are set up.
    public class AudioSource : Behaviour, ITicking
    {
        bool m_playing;
        float m_time;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying => m_playing;
        public float time { get => m_time; set => m_time = Math.Max(0, value); }

        public void Play() { if (clip == null) return; m_playing = true; m_time = 0; }
        public void Stop() { m_playing = false; m_time = 0; }
        public void PlayOneShot(AudioClip c) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Array.Clear(samples, 0, samples.Length);

        internal override void OnLive(bool live)
        {
            if (live && !m_playing) Play();
            if (!live) Stop();
        }

        // Audio runs in real (unscaled) time and stops at the clip's end.
        void ITicking.Tick()
        {
            if (!m_live || !m_playing || clip == null) return;
            m_time += Time.unscaledDeltaTime;
            if (m_time >= clip.length) Stop();
        }
    }

    public class ParticleSystem : Component
    {
        // Unity's modules are structs over the system; a class here, so `var main = ps.main; main.x = ...` writes through.
        public class MainModule
        {
            public float simulationSpeed { get; set; } = 1;
        }

        public MainModule main { get; } = new MainModule();
        public void Play() { }
        public void Stop() { }
    }
}
