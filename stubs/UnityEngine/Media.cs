// Stands in for the Unity engine: audio (AudioSource keeps its state and its play time runs with the frames; no
// sound is made) and ParticleSystem (plays for its duration; no particles are drawn).
using System;

namespace UnityEngine
{
    public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

    public class AudioClip : Object
    {
        // Blank clips last a minute, so music that checks its end has one.
        public float length { get; set; } = 60;
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour, ITicking
    {
        bool m_playing, m_paused;
        float m_time;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => m_playing && !m_paused;
        public float time { get => m_time; set => m_time = Math.Max(0, value); }

        public void Play() { if (clip == null) return; m_playing = true; m_paused = false; m_time = 0; }
        public void Stop() { m_playing = false; m_paused = false; m_time = 0; }
        public void Pause() { if (m_playing) m_paused = true; }
        public void UnPause() => m_paused = false;
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Array.Clear(samples, 0, samples.Length);
        public void GetOutputData(float[] samples, int channel) => Array.Clear(samples, 0, samples.Length);

        internal override void OnLive(bool live)
        {
            if (live && playOnAwake && !m_playing) Play();
            if (!live) Stop();
        }

        // Audio runs in real (unscaled) time; a clip that does not loop stops at its end.
        void ITicking.Tick()
        {
            if (!m_live || !isPlaying || clip == null || AudioListener.pause) return;
            m_time += Time.unscaledDeltaTime * Math.Abs(pitch);
            if (m_time < clip.length) return;
            if (loop && clip.length > 0) m_time %= clip.length; else Stop();
        }
    }

    public class ParticleSystem : Component, ITicking
    {
        // Unity's modules are structs over the system; a class here, so `var main = ps.main; main.x = ...` writes through.
        [Serializable]
        public class MainModule
        {
            public float duration { get; set; } = 5;
            public bool loop { get; set; } = true;
            public bool playOnAwake { get; set; } = true;
            public float startDelay { get; set; }
            public float startLifetime { get; set; } = 5;
            public float simulationSpeed { get; set; } = 1;
            public bool useUnscaledTime { get; set; }
        }

        [Serializable]
        public class EmissionModule
        {
            public bool enabled { get; set; } = true;
        }

        public MainModule main { get; private set; } = new MainModule();
        public EmissionModule emission { get; private set; } = new EmissionModule();

        bool m_playing, m_awakePlayed;
        float m_time;
        public bool isPlaying => m_playing;
        public bool isStopped => !m_playing;
        public float time { get => m_time; set => m_time = value; }

        ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (var p in Systems(withChildren)) { if (!p.m_playing) p.m_time = 0; p.m_playing = true; } }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (var p in Systems(withChildren)) p.m_playing = false; }
        public void Clear(bool withChildren = true) { }

        void ITicking.Tick()
        {
            if (!gameObject.activeInHierarchy) return;
            if (!m_awakePlayed) { m_awakePlayed = true; if (main.playOnAwake) Play(false); }
            if (!m_playing) return;
            m_time += (main.useUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * main.simulationSpeed;
            if (!main.loop && m_time >= main.startDelay + main.duration + main.startLifetime) { m_playing = false; m_time = 0; }
        }
    }
}
