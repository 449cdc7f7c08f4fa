// Stands in for the Unity engine: SceneManager and Scene. Scenes are the builders the host registers with
// Engine.RegisterScene; the build index is the order of registration. Loads happen at the end of the frame.
using System;

namespace UnityEngine.SceneManagement
{
    // Every load replaces the scene.
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        readonly int m_handle; // build index + 1; 0 = no scene, -1 = the DontDestroyOnLoad scene
        internal Scene(int handle) { m_handle = handle; }
        public string name => m_handle == -1 ? "DontDestroyOnLoad" : m_handle > 0 && m_handle <= Engine.s_scenes.Count ? Engine.s_scenes[m_handle - 1].name : null;
        public static bool operator ==(Scene a, Scene b) => a.m_handle == b.m_handle;
        public static bool operator !=(Scene a, Scene b) => a.m_handle != b.m_handle;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => m_handle;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(Engine.s_activeScene + 1);
        // One scene is loaded at a time, so index 0 is the only one.
        public static Scene GetSceneAt(int index) => GetActiveScene();

        public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName));
        public static void LoadScene(int sceneBuildIndex) => Engine.QueueSceneLoad(sceneBuildIndex, null);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => new SceneLoadOperation(IndexOf(sceneName));

        static int IndexOf(string name)
        {
            // Unity accepts a scene name or a path ending in the name.
            var n = System.IO.Path.GetFileNameWithoutExtension(name ?? "");
            int i = Engine.s_scenes.FindIndex(s => s.name == n);
            if (i < 0) throw new ArgumentException($"Scene '{name}' couldn't be loaded because it has not been registered.");
            return i;
        }

        // Progress climbs to 0.9 over three frames, then the load waits for allowSceneActivation and happens at the
        // end of that frame; isDone turns true once the new scene is built.
        sealed class SceneLoadOperation : AsyncOperation
        {
            readonly int m_index; bool m_queued;
            internal SceneLoadOperation(int index) { m_index = index; }
            internal override void Tick()
            {
                if (isDone || m_queued) return;
                if (m_progress < 0.9f - 1e-4f) m_progress = Math.Min(0.9f, m_progress + 0.3f);
                else if (allowSceneActivation) { m_queued = true; Engine.QueueSceneLoad(m_index, this); }
            }
        }
    }
}
