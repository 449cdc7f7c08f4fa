// Stands in for the Unity engine: Animator (keeps its parameters; no clips are evaluated, so root motion is zero)
// and the legacy Animation component.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HumanBodyBones { Spine, Head }

    public class Avatar : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        public Avatar avatar { get; set; }
        public bool applyRootMotion { get; set; }
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion rootRotation { get => transform.rotation; set => transform.rotation = value; }

        T Get<T>(string name) => m_params.TryGetValue(name, out var v) && v is T t ? t : default;
        // Damped: moves toward the value as Unity's damper does over deltaTime.
        public void SetFloat(string name, float value, float dampTime, float deltaTime) =>
            m_params[name] = dampTime <= 0 ? value : Mathf.Lerp(Get<float>(name), value, deltaTime / (dampTime + deltaTime));
        public void SetBool(string name, bool value) => m_params[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) => m_params[name] = value;
        // No state machine consumes a trigger, so it stays set until reset.
        public void SetTrigger(string name) => m_params[name] = true;
        public void ResetTrigger(string name) => m_params[name] = false;

        // The descendant named after the bone (e.g. "Head", or "...:Head"), or null.
        public Transform GetBoneTransform(HumanBodyBones bone)
        {
            var n = bone.ToString();
            return GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == n || t.name.EndsWith(":" + n) || t.name.EndsWith("_" + n));
        }
    }

    public sealed class Animation : Behaviour
    {
        // Plays the default clip; no clips exist here, so there is none to play.
        public bool Play() => false;
    }
}
