// Stands in for the Unity engine: Animator (keeps its parameters; no clips are evaluated, so root motion is zero)
// and the legacy Animation component (a played clip counts as playing for its length).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HumanBodyBones { Hips, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Avatar : Object { }
    public class RuntimeAnimatorController : Object { }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1;
        public WrapMode wrapMode { get; set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public bool applyRootMotion { get; set; }
        public float speed { get; set; } = 1;
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion rootRotation { get => transform.rotation; set => transform.rotation = value; }
        string m_state;

        T Get<T>(string name) => m_params.TryGetValue(name, out var v) && v is T t ? t : default;
        public void SetFloat(string name, float value) => m_params[name] = value;
        // Damped: moves toward the value as Unity's damper does over deltaTime.
        public void SetFloat(string name, float value, float dampTime, float deltaTime) =>
            m_params[name] = dampTime <= 0 ? value : Mathf.Lerp(Get<float>(name), value, deltaTime / (dampTime + deltaTime));
        public float GetFloat(string name) => Get<float>(name);
        public void SetBool(string name, bool value) => m_params[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) => m_params[name] = value;
        public int GetInteger(string name) => Get<int>(name);
        // No state machine consumes a trigger, so it stays set until reset.
        public void SetTrigger(string name) => m_params[name] = true;
        public void ResetTrigger(string name) => m_params[name] = false;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => m_state = stateName;
        public void CrossFade(string stateName, float duration, int layer = -1, float normalizedTime = 0) => m_state = stateName;

        // The descendant named after the bone (e.g. "Head", or "...:Head"), or null.
        public Transform GetBoneTransform(HumanBodyBones bone)
        {
            var n = bone.ToString();
            return GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == n || t.name.EndsWith(":" + n) || t.name.EndsWith("_" + n));
        }
    }

    public sealed class Animation : Behaviour, ITicking
    {
        float m_left = -1;
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public bool isPlaying => m_left >= 0;
        public bool Play()
        {
            if (clip == null) return false;
            m_left = clip.length;
            return true;
        }
        public void Stop() => m_left = -1;

        internal override void OnLive(bool live) { if (!live) Stop(); else if (playAutomatically && !isPlaying) Play(); }

        // A clip that does not loop stops at its end.
        void ITicking.Tick()
        {
            if (!m_live || m_left < 0) return;
            m_left -= Time.deltaTime;
            if (m_left < 0 && clip.wrapMode == WrapMode.Loop) m_left += clip.length;
        }
    }
}
