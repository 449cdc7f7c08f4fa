// Stands in for the Unity engine: Resources, AssetBundle and WWW.
// Resources read Engine.ResourcesPath (the output folder's Resources/, copied from src/Resources):
//   - a ScriptableObject type T from "<path>.json" (public fields and [SerializeField] private fields, as Unity
//     serializes them; nested [Serializable] classes and lists); a string where a UnityEngine.Object is expected is
//     the path of a resource of the field's type;
//   - a TextAsset from "<path>.txt" (or .json);
//   - a GameObject from the prefab builder registered with Engine.RegisterPrefab (built once, as an asset that is
//     never awake; Instantiate makes live copies);
//   - art (Sprite, Texture2D, AudioClip, Material, ...) with no file: a blank placeholder named by the path's
//     last part.
// An AssetBundle file is JSON: {"assets": ["Name1", "Name2"]}; each name becomes a blank GameObject asset of that name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Load normalises the path (slashes turned forward, outer slashes trimmed, null read as empty)
    /// and answers from a cache keyed by path and requested type, so asking for the same path as
    /// another type loads it apart; an entry whose object has been destroyed is loaded again. A
    /// miss tries, in order: a registered prefab builder, a ScriptableObject JSON file, a text
    /// file, then a blank art placeholder, and caches whatever is found. LoadAll gathers the
    /// matching names on disk and every registered prefab path under the folder, sorts them
    /// ordinally and loads each through Load, dropping any that give nothing.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)ResourceStore.Load(path, typeof(T));
        public static T[] LoadAll<T>(string path) where T : Object => ResourceStore.LoadAll(path, typeof(T)).Cast<T>().ToArray();
        /// <summary>
        /// In this stub this unloads nothing and only hands back a new operation, unlike Unity,
        /// which frees the assets that nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    internal static class ResourceStore
    {
        static readonly Dictionary<string, Func<GameObject>> s_builders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(string, Type), Object> s_cache = new Dictionary<(string, Type), Object>();
        static readonly string[] s_textExtensions = { ".txt", ".json" };

        static string Norm(string p) => (p ?? "").Replace('\\', '/').Trim('/');
        static string LastPart(string p) => p.Substring(p.LastIndexOf('/') + 1);

        internal static void RegisterPrefab(string path, Func<GameObject> build) { s_builders[Norm(path)] = build; s_prefabs.Remove(Norm(path)); }
        internal static void Reset() { s_builders.Clear(); s_prefabs.Clear(); s_cache.Clear(); }

        internal static Object Load(string path, Type type)
        {
            path = Norm(path);
            type = type ?? typeof(Object);
            if (s_cache.TryGetValue((path, type), out var o) && o) return o;
            o = LoadUncached(path, type);
            if (o) s_cache[(path, type)] = o;
            return o;
        }

        static Object LoadUncached(string path, Type type)
        {
            if (s_builders.TryGetValue(path, out var build) && IsPrefab(type))
            {
                if (!s_prefabs.TryGetValue(path, out var prefab) || !prefab)
                {
                    s_prefabs[path] = prefab = Engine.BuildAsset(build);
                    if (prefab) prefab.name = LastPart(path);
                }
                return typeof(Component).IsAssignableFrom(type) ? prefab?.GetComponent(type) : prefab;
            }
            var file = Path.Combine(Engine.ResourcesPath, path);
            if (typeof(ScriptableObject).IsAssignableFrom(type) && File.Exists(file + ".json")) return LoadScriptable(file + ".json", type, path);
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (var ext in s_textExtensions)
                    if (File.Exists(file + ext)) return new TextAsset(File.ReadAllBytes(file + ext)) { name = LastPart(path) };
            return IsArt(type) ? Blank(type, LastPart(path)) : null;
        }

        internal static Object[] LoadAll(string folder, Type type)
        {
            folder = Norm(folder);
            var names = new SortedSet<string>(StringComparer.Ordinal);
            var dir = Path.Combine(Engine.ResourcesPath, folder);
            if (Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    var rel = Path.GetRelativePath(Engine.ResourcesPath, f).Replace('\\', '/');
                    var ext = Path.GetExtension(rel);
                    bool take = typeof(ScriptableObject).IsAssignableFrom(type) ? ext == ".json" : type.IsAssignableFrom(typeof(TextAsset)) && s_textExtensions.Contains(ext);
                    if (take) names.Add(rel.Substring(0, rel.Length - ext.Length));
                }
            if (IsPrefab(type))
                foreach (var p in s_builders.Keys)
                    if (folder.Length == 0 || p.StartsWith(folder + "/")) names.Add(p);
            return names.Select(n => Load(n, type)).Where(o => o).ToArray();
        }

        // Prefab builders give GameObjects and their components.
        static bool IsPrefab(Type type) => type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type);

        internal static bool IsArt(Type type) =>
            typeof(Object).IsAssignableFrom(type) && type.Assembly == Engine.EngineAssembly && type != typeof(Object) && type != typeof(GameObject)
            && !typeof(Component).IsAssignableFrom(type) && !typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(TextAsset) && type != typeof(AssetBundle);

        internal static Object Blank(Type type, string name)
        {
            if (type == typeof(Texture)) type = typeof(Texture2D);
            if (type.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        static Object LoadScriptable(string file, Type type, string path)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = LastPart(path);
            s_cache[(path, type)] = so; // before reading, so an asset may refer back to itself
            try
            {
                using (var reader = new JsonTextReader(new StringReader(File.ReadAllText(file))))
                    Json.Populate(reader, so);
            }
            catch (Exception e) { Debug.LogError($"Resources: cannot read {file}: {e.Message}"); }
            Engine.CallMessage(so, "Awake", null);
            Engine.CallMessage(so, "OnEnable", null);
            return so;
        }

        internal static readonly JsonSerializer Json = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            Converters = { new ObjectReferenceConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        });

        // Fields only, as Unity serializes them: public ones and [SerializeField] private ones, not [NonSerialized].
        sealed class UnityContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var list = new List<MemberInfo>();
                for (var t = objectType; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject)
                     && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && list.All(m => m.Name != f.Name))
                            list.Add(f);
                return list;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        // A UnityEngine.Object field holds a reference: a resource path string (or an inline object for an asset).
        sealed class ObjectReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var token = JToken.Load(reader);
                if (token.Type == JTokenType.String)
                {
                    var s = (string)token;
                    return string.IsNullOrEmpty(s) ? null : Load(s, objectType);
                }
                if (token.Type == JTokenType.Object && typeof(ScriptableObject).IsAssignableFrom(objectType) && !objectType.IsAbstract)
                {
                    var so = (ScriptableObject)Activator.CreateInstance(objectType, true);
                    serializer.Populate(token.CreateReader(), so);
                    return so;
                }
                return null;
            }
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteValue(value is Object o && o ? o.name : null);
        }
    }

    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> s_loaded = new Dictionary<string, AssetBundle>();
        readonly List<Object> m_assets = new List<Object>();
        string m_path;
        internal AssetBundle() { }

        public static AssetBundle LoadFromFile(string path)
        {
            var full = Path.GetFullPath(path);
            if (s_loaded.TryGetValue(full, out var loaded) && loaded)
            {
                Debug.LogError($"The AssetBundle '{path}' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            if (!File.Exists(full)) { Debug.LogError($"Unable to open archive file: {path}"); return null; }
            string[] names;
            try { names = JObject.Parse(File.ReadAllText(full))["assets"]?.ToObject<string[]>() ?? new string[0]; }
            catch (Exception) { Debug.LogError($"Failed to read data for the AssetBundle '{path}'."); return null; }
            var bundle = new AssetBundle { name = Path.GetFileName(path), m_path = full };
            foreach (var n in names) bundle.m_assets.Add(Engine.BuildAsset(() => new GameObject(n)));
            s_loaded[full] = bundle;
            return bundle;
        }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest(LoadFromFile(path));
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { foreach (var b in s_loaded.Values.ToArray()) b.Unload(unloadAllObjects); }

        public T[] LoadAllAssets<T>() where T : Object => m_assets.OfType<T>().Where(a => a).ToArray();
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var a in m_assets) Engine.DestroyNow(a);
            m_assets.Clear();
            s_loaded.Remove(m_path ?? "");
            m_destroyed = true;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        readonly AssetBundle m_bundle;
        internal AssetBundleCreateRequest(AssetBundle bundle) { m_bundle = bundle; m_frames = 2; }
        public AssetBundle assetBundle => isDone ? m_bundle : null;
    }

    // A file path, read from disk at once.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly byte[] m_bytes;

        public WWW(string url)
        {
            if (File.Exists(url)) m_bytes = File.ReadAllBytes(url);
        }

        public Texture2D texture { get { var t = new Texture2D(2, 2); return t.LoadImage(m_bytes) ? t : null; } }
        public override bool keepWaiting => false;
        public void Dispose() { }
    }
}
