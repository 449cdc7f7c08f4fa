// Stands in for the Unity engine: the player loop. Engine is the host-facing control API (not Unity's): it runs
// frames, registers scene and prefab builders, and feeds taps, drags, touches and the mouse. The internal part keeps
// every live object, sends the lifecycle messages by reflection and drives coroutines and awaits.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        // ---------------- host API ----------------
        static string s_dataPath;
        public static string DataPath
        {
            get => s_dataPath ?? (s_dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData"));
            set { s_dataPath = value; PlayerPrefs.Forget(); }
        }
        internal static string ResourcesPath => Path.Combine(AppContext.BaseDirectory, "Resources");
        public static float FrameTime { get; set; } = 1f / 30f;

        public static void RegisterScene(string name, Action build)
        {
            int i = s_scenes.FindIndex(s => s.name == name);
            if (i >= 0) s_scenes[i] = (name, build); else s_scenes.Add((name, build));
        }

        // The loaded scene's walkable ground, as its baked navigation mesh bounds it; a scene's builder sets it.
        public static Bounds? NavMeshBounds { get; set; }

        public static void RegisterPrefab(string resourcesPath, Func<GameObject> build) => ResourceStore.RegisterPrefab(resourcesPath, build);

        public static void Step()
        {
            EnsureContext();
            ProcessSceneLoads();
            Time.BeginFrame(FrameTime);
            var snap = s_behaviours.ToArray();
            foreach (var mb in snap)
                if (mb.m_live && !mb.m_started)
                {
                    mb.m_started = true;
                    if (Call(mb, "Start", null) is IEnumerator e && mb.m_live) StartCoroutine(mb, e);
                }
            Time.s_inFixed = true;
            // FixedUpdate is sent exactly once per frame, whatever FrameTime and fixedDeltaTime
            // are. Unity sends it zero or more times per frame to keep pace with the fixed
            // timestep.
            Broadcast(snap, "FixedUpdate");
            Time.s_inFixed = false;
            ResumeCoroutines(Phase.Fixed);
            Broadcast(snap, "Update");
            foreach (var t in s_tickers.ToArray()) if (!t.m_destroyed) try { ((ITicking)t).Tick(); } catch (Exception ex) { Debug.LogException(ex); }
            foreach (var op in s_asyncOps.ToArray()) op.Tick();
            s_asyncOps.RemoveAll(o => o.isDone);
            ResumeCoroutines(Phase.Normal);
            s_context.Drain();
            Broadcast(snap, "LateUpdate");
            // Each enabled camera renders; the scripts on its object hear of it.
            var rendering = snap.Where(mb => mb.m_live && mb.GetComponent<Camera>() is Camera cam && cam.enabled).ToArray();
            Broadcast(rendering, "OnPreRender");
            Broadcast(rendering, "OnPostRender");
            ResumeCoroutines(Phase.EndOfFrame);
            // Destroys are carried out only here, after LateUpdate, the render messages and the
            // end-of-frame coroutines. Unity completes them after the Update loop but before
            // rendering.
            ProcessDestroys();
            ProcessSceneLoads();
            Input.EndFrame();
            // While an async method of the game waits (e.g. on the network), give it a moment of real time.
            s_context.WaitForWork();
        }

        public static void Run(float seconds) => RunUntil(() => false, seconds);

        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            if (condition()) return true;
            for (float t = 0; t < maxSeconds - 1e-5f; t += FrameTime)
            {
                Step();
                if (condition()) return true;
            }
            return false;
        }

        public static void Tap(GameObject go)
        {
            EnsureContext();
            if (!Reachable(go)) return;
            var ev = new PointerEventData();
            var pressed = Execute<IPointerDownHandler>(go, h => h.OnPointerDown(ev), true) ?? Handler<IPointerClickHandler>(go);
            // Up goes to the object that took the press, the click to the click handler above the tapped object.
            if (pressed != null) Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(ev), false);
            // The click goes to the click handler above go even when the press went to another
            // object. Unity's input module sends the click only when the pressed object is that
            // same click handler.
            var click = Handler<IPointerClickHandler>(go);
            if (click != null) Execute<IPointerClickHandler>(click, h => h.OnPointerClick(ev), false);
        }

        // A finger's drag on go, as the EventSystem sends it to the first object from go up its parents with a drag
        // handler: OnBeginDrag as the finger starts moving (Began), OnDrag with each frame's move, OnEndDrag as it
        // lifts (Ended).
        public static void Drag(GameObject go, Vector2 delta, TouchPhase phase)
        {
            EnsureContext();
            var target = Reachable(go) ? Handler<IDragHandler>(go) : null;
            if (target == null) return;
            var ev = new PointerEventData { delta = delta };
            if (phase == TouchPhase.Began) Execute<IBeginDragHandler>(target, h => h.OnBeginDrag(ev), false);
            if (phase == TouchPhase.Ended) Execute<IEndDragHandler>(target, h => h.OnEndDrag(ev), false);
            else Execute<IDragHandler>(target, h => h.OnDrag(ev), false);
        }

        public static void SetTouches(params Touch[] touches) => Input.s_touches = (Touch[])(touches ?? new Touch[0]).Clone();
        public static void SetMouse(Vector3 position, bool down) { Input.s_mousePosition = position; Input.s_mouseDown = down; }

        public static void Reset()
        {
            EnsureContext();
            s_defer = 0; s_assetBuild = 0; s_deferred.Clear();
            foreach (var go in s_objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
            s_objects.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_tickers.Clear();
            s_pendingDestroy.Clear(); s_pendingLoads.Clear(); s_asyncOps.Clear(); s_scenes.Clear();
            s_activeScene = -1;
            // Awaits of the old run keep the old context, so they neither run nor count in the new one.
            s_context = new FrameContext(); EnsureContext();
            ResourceStore.Reset();
            PlayerPrefs.Forget();
            Time.Reset();
            Input.Reset();
            AssetBundle.UnloadAllAssetBundles(false);
        }

        // Every live GameObject, each root followed by its descendants.
        public static IEnumerable<GameObject> AllObjects()
        {
            foreach (var root in s_objects.Where(g => g.transform.parent == null).ToArray())
                foreach (var go in Subtree(root)) yield return go;
        }

        // ---------------- objects and lifecycle ----------------
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Component> s_tickers = new List<Component>();
        static readonly List<(Object obj, float at)> s_pendingDestroy = new List<(Object, float)>();
        static readonly List<GameObject> s_deferred = new List<GameObject>();
        static int s_defer, s_assetBuild;
        internal static readonly Assembly EngineAssembly = typeof(Object).Assembly;

        internal static IEnumerable<GameObject> LiveObjects() => s_objects.ToArray();

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var c in go.transform.m_children.ToArray())
                foreach (var d in Subtree(c.gameObject)) yield return d;
        }

        internal static void OnCreated(GameObject go)
        {
            EnsureContext();
            if (s_assetBuild > 0) { go.m_asset = true; return; }
            go.m_scene = s_activeScene + 1;
            s_objects.Add(go);
            if (s_defer > 0) s_deferred.Add(go);
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) throw new ArgumentException($"AddComponent: {type} is not a component type");
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(rc.m_Type0) == null) go.AddComponent(rc.m_Type0);
            return AddRaw(go, type);
        }

        internal static Component AddRaw(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_go = go;
            go.m_components.Add(c);
            if (!go.m_asset)
            {
                if (c is MonoBehaviour mb) s_behaviours.Add(mb);
                if (c is ITicking) s_tickers.Add(c);
            }
            return c;
        }

        // Lifecycle is held back while a scene, a prefab or a clone is being built, and sent once it is whole.
        internal static void BeginDefer() => s_defer++;
        internal static bool Building => s_defer > 0;
        internal static void EndDefer()
        {
            if (--s_defer > 0) return;
            var list = s_deferred.ToArray();
            s_deferred.Clear();
            foreach (var go in list) if (!go.m_destroyed) RefreshTree(go);
        }

        internal static GameObject BuildAsset(Func<GameObject> build)
        {
            s_assetBuild++; s_defer++;
            try { return build(); }
            finally { s_assetBuild--; EndDefer(); }
        }

        internal static void Refresh(GameObject go)
        {
            if (go.m_asset) return;
            if (s_defer > 0) { s_deferred.Add(go); return; }
            RefreshTree(go);
        }

        static void RefreshTree(GameObject go)
        {
            foreach (var c in go.m_components.ToArray()) RefreshComponent(c);
            foreach (var t in go.transform.m_children.ToArray()) RefreshTree(t.gameObject);
        }

        // Brings one behaviour in line with its state: Awake once when its object is first active, then
        // OnEnable/OnDisable as "active in hierarchy and enabled" changes; inactive objects lose their coroutines.
        internal static void RefreshComponent(Component c)
        {
            var b = c as Behaviour;
            if (b == null || b.m_destroyed || c.m_go.m_asset) return;
            if (s_defer > 0) { s_deferred.Add(c.m_go); return; }
            var mb = b as MonoBehaviour;
            bool live = c.m_go.activeInHierarchy && !c.m_go.m_destroyed;
            if (live && mb != null && !mb.m_awoken)
            {
                mb.m_awoken = true;
                Call(mb, "Awake", null);
                if (b.m_destroyed) return;
                live = c.m_go.activeInHierarchy && !c.m_go.m_destroyed;
            }
            bool should = live && b.m_enabled;
            if (should && !b.m_live)
            {
                b.m_live = true;
                b.OnLive(true);
                if (mb != null) Call(mb, "OnEnable", null);
            }
            else if (!should && b.m_live)
            {
                b.m_live = false;
                b.OnLive(false);
                if (mb != null) Call(mb, "OnDisable", null);
            }
            if (!live && mb != null) StopCoroutines(mb, co => true);
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var go in s_objects.ToArray())
            {
                if (go.m_destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.m_components.ToArray())
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj == null) return;
            s_pendingDestroy.Add((obj, Time.time + Math.Max(0, delay)));
        }

        static void ProcessDestroys()
        {
            var due = s_pendingDestroy.Where(p => p.at <= Time.time + 1e-6f).ToArray();
            s_pendingDestroy.RemoveAll(p => p.at <= Time.time + 1e-6f);
            foreach (var p in due) DestroyNow(p.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            switch (obj)
            {
                case GameObject go: DestroyGameObject(go); break;
                case Transform _: Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); break;
                case Component c: DestroyComponent(c); break;
                default: obj.m_destroyed = true; break;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_destroying) return;
            var all = Subtree(go).ToList();
            foreach (var g in all) g.m_destroying = true;
            foreach (var g in all) foreach (var c in g.m_components.ToArray()) RefreshComponent(c);
            foreach (var g in all)
                foreach (var c in g.m_components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) Call(mb, "OnDestroy", null);
            go.transform.m_parent?.m_children.Remove(go.transform);
            go.transform.m_parent = null;
            foreach (var g in all)
            {
                g.m_destroyed = true;
                foreach (var c in g.m_components) { c.m_destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb, co => true); }
            }
            s_objects.RemoveAll(g => g.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
            s_tickers.RemoveAll(b => b.m_destroyed);
        }

        static void DestroyComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (c is Behaviour b && b.m_live) { b.m_live = false; b.OnLive(false); if (mb != null) Call(mb, "OnDisable", null); }
            if (mb != null) { StopCoroutines(mb, co => true); if (mb.m_awoken) Call(mb, "OnDestroy", null); }
            c.m_destroyed = true;
            c.m_go.m_components.Remove(c);
            if (mb != null) s_behaviours.Remove(mb);
            s_tickers.Remove(c);
        }

        // ---------------- messages ----------------
        static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name (private or public) below the engine's base classes.
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (s_methods.TryGetValue(key, out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
            return s_methods[key] = m;
        }

        static object Call(Object target, string name, object[] args)
        {
            var m = FindMethod(target.GetType(), name, args?.Length ?? 0);
            return m == null ? null : Invoke(target, m, args);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static bool CallMessage(Object target, string name, object arg)
        {
            var m = (arg != null ? FindMethod(target.GetType(), name, 1) : null) ?? FindMethod(target.GetType(), name, 0);
            if (m == null) return false;
            var r = Invoke(target, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
            if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
            return true;
        }

        static void Broadcast(MonoBehaviour[] snap, string message)
        {
            foreach (var mb in snap)
                if (mb.m_live && mb.m_started && !mb.m_destroyed)
                {
                    var m = FindMethod(mb.GetType(), message, 0);
                    if (m != null) Invoke(mb, m, null);
                }
        }

        // ---------------- coroutines ----------------
        enum Phase { Fixed, Normal, EndOfFrame }
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { m_owner = owner };
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in s_coroutines.ToArray())
                if (co.m_owner == (object)owner && !co.m_done && which(co)) co.m_done = true;
        }

        // Runs the coroutine to its next yield. A yielded IEnumerator (also a CustomYieldInstruction) runs nested.
        static void Advance(Coroutine co)
        {
            co.m_wait = null;
            while (!co.m_done)
            {
                var top = co.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.m_done = true; return; }
                if (co.m_done) return;
                if (!more)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) { co.m_done = true; return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.m_stack.Push(nested); continue; }
                co.m_wait = y;
                co.m_frame = Time.frameCount;
                if (y is WaitForSeconds w) co.m_resumeAt = Time.time + w.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, Phase phase)
        {
            switch (co.m_wait)
            {
                case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
                case WaitForFixedUpdate _: return phase == Phase.Fixed && Time.frameCount > co.m_frame;
                case WaitForSeconds _: return phase == Phase.Normal && Time.frameCount > co.m_frame && Time.time >= co.m_resumeAt - 1e-5f;
                case AsyncOperation op: return phase == Phase.Normal && op.isDone;
                // A yielded Coroutine lands in this case and resumes its caller on the next frame,
                // where Unity waits until that coroutine has finished.
                default: return phase == Phase.Normal && Time.frameCount > co.m_frame;
            }
        }

        static void ResumeCoroutines(Phase phase)
        {
            foreach (var co in s_coroutines.ToArray())
                if (!co.m_done && Ready(co, phase)) Advance(co);
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // ---------------- awaits ----------------
        // Continuations of awaits made on the frame loop's thread are posted here and run once per frame.
        sealed class FrameContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> m_queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
            readonly ManualResetEventSlim m_signal = new ManualResetEventSlim(false);
            int m_pendingVoids;
            internal Thread m_thread;
            public override void Post(SendOrPostCallback d, object state) { m_queue.Enqueue((d, state)); m_signal.Set(); }
            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == m_thread) { d(state); return; }
                var done = new ManualResetEventSlim(false);
                Post(s => { try { d(s); } finally { done.Set(); } }, state);
                done.Wait();
            }
            public override SynchronizationContext CreateCopy() => this;
            public override void OperationStarted() => Interlocked.Increment(ref m_pendingVoids);
            public override void OperationCompleted() => Interlocked.Decrement(ref m_pendingVoids);
            internal void Drain()
            {
                m_signal.Reset();
                for (int n = m_queue.Count; n > 0 && m_queue.TryDequeue(out var w); n--)
                    try { w.Item1(w.Item2); } catch (Exception e) { Debug.LogException(e); }
            }
            internal void WaitForWork() { if (m_pendingVoids > 0 && m_queue.IsEmpty) m_signal.Wait(1); }
        }
        static FrameContext s_context = new FrameContext();

        internal static void EnsureContext()
        {
            if (SynchronizationContext.Current != s_context) SynchronizationContext.SetSynchronizationContext(s_context);
            s_context.m_thread = Thread.CurrentThread;
        }

        // ---------------- async operations and scenes ----------------
        static readonly List<AsyncOperation> s_asyncOps = new List<AsyncOperation>();
        internal static readonly List<(string name, Action build)> s_scenes = new List<(string, Action)>();
        static readonly List<(int index, AsyncOperation op)> s_pendingLoads = new List<(int, AsyncOperation)>();
        internal static int s_activeScene = -1;

        internal static void Track(AsyncOperation op) => s_asyncOps.Add(op);

        internal static void QueueSceneLoad(int index, AsyncOperation op)
        {
            if (index < 0 || index >= s_scenes.Count) throw new ArgumentException($"Scene with build index {index} couldn't be loaded: no such registered scene.");
            s_pendingLoads.Add((index, op));
        }

        static void ProcessSceneLoads()
        {
            while (s_pendingLoads.Count > 0)
            {
                var (index, op) = s_pendingLoads[0];
                s_pendingLoads.RemoveAt(0);
                foreach (var go in s_objects.Where(g => g.transform.parent == null && !g.m_dontDestroy).ToArray()) DestroyNow(go);
                s_activeScene = index;
                NavMeshBounds = null;
                BeginDefer();
                try { s_scenes[index].build?.Invoke(); }
                catch (Exception e) { Debug.LogException(e); }
                finally { EndDefer(); }
                op?.Finish();
            }
        }

        // ---------------- pointer events ----------------
        // A finger reaches an active object unless a disabled Canvas or a CanvasGroup that does not block raycasts is above it,
        // or a screen-wide raycast target (a popup's shade) drawn after it under the same root lies over it.
        public static bool Reachable(GameObject go)
        {
            // Reach is judged from the tree alone, with no raycast at a screen position. A shade
            // is any RectTransform whose sizeDelta is at least the screen's size, whatever its
            // anchors, position or scale, where Unity's raycaster tests the rect as drawn on
            // screen.
            if (!Open(go)) return false;
            var drawn = Drawn(go.transform.root).ToList();
            return !drawn.Skip(drawn.IndexOf(go.transform) + 1).Any(t => !t.IsChildOf(go.transform) && Shade(t));
        }

        static bool Open(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            for (var t = go.transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.m_components)
                    if (c is Canvas canvas && !canvas.enabled || c is CanvasGroup g && g.enabled && !g.blocksRaycasts) return false;
            return true;
        }

        // The tree in the order it is drawn: a parent, then its children in turn.
        static IEnumerable<Transform> Drawn(Transform t) => new[] { t }.Concat(t.m_children.SelectMany(Drawn));

        static bool Shade(Transform t) => t is RectTransform r && r.sizeDelta.x >= Screen.width && r.sizeDelta.y >= Screen.height
            && t.GetComponent<UI.Image>() is UI.Image image && image.enabled && image.raycastTarget && Open(t.gameObject);

        static bool Handles<T>(Component c) => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled);

        // The first object from go up its parents that has an active handler of T.
        static GameObject Handler<T>(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
                if (t.gameObject.m_components.Any(Handles<T>)) return t.gameObject;
            return null;
        }

        static GameObject Execute<T>(GameObject go, Action<T> send, bool bubble)
        {
            var target = bubble ? Handler<T>(go) : go;
            if (target == null) return null;
            bool any = false;
            foreach (var c in target.m_components.ToArray())
                if (Handles<T>(c))
                {
                    any = true;
                    try { send((T)(object)c); } catch (Exception e) { Debug.LogException(e); }
                }
            return any ? target : null;
        }
    }

    // Engine-side components that work each frame (after Update), e.g. NavMeshAgent.
    internal interface ITicking { void Tick(); }
}
