using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// Plays the Inspector's part for the scene builders: creates objects and fills the serialized
    /// fields a builder leaves empty, as a scene file would hold them.
    /// </summary>
    public static class Inspector
    {
        static readonly Assembly GameAssembly = typeof(UI.BaseViewController).Assembly;

        /// <summary>
        /// Objects made by Fill; a game-typed field is linked only to objects the builder made.
        /// </summary>
        static readonly HashSet<GameObject> _made = new HashSet<GameObject>();
        static int _depth;
        static GameObject _prefab;

        /// <summary>
        /// Field names that mean the holder's own object rather than a child of it.
        /// </summary>
        static readonly string[] SelfNames = { "canvasGroup", "cg", "rectTransform", "transform", "root", "obj" };
        static readonly string[] Generic = { "text", "image", "value", "name", "icon", "label" };

        /// <summary>
        /// A new object with a RectTransform (as every UI object has) and the given components.
        /// </summary>
        public static GameObject Obj(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
            if (parent != null)
                go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// A new object named after T (a button's "Click" dropped, so PlayButClick makes "PlayBut")
        /// carrying T, or named name when given.
        /// </summary>
        public static T Add<T>(Transform parent, string name = null) where T : Component
        {
            return (T)Obj(name ?? NameOf(typeof(T)), parent, typeof(T)).GetComponent(typeof(T));
        }

        /// <summary>
        /// A label: a Text with the given localized-label component on the same object.
        /// </summary>
        public static GameObject Label<T>(Transform parent, string name = null) where T : Component
        {
            return Obj(name ?? typeof(T).Name, parent, typeof(UnityEngine.UI.Text), typeof(T));
        }

        /// <summary>
        /// A panel: an object with a CanvasGroup and the given components.
        /// </summary>
        public static GameObject Panel(string name, Transform parent, params Type[] components)
        {
            return Obj(name, parent, new[] { typeof(CanvasGroup) }.Concat(components).ToArray());
        }

        /// <summary>
        /// An empty panel's CanvasGroup.
        /// </summary>
        public static CanvasGroup Group(string name, Transform parent)
        {
            return Panel(name, parent).GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// The object name for a component type: its class, less "Click" for buttons.
        /// </summary>
        public static string NameOf(Type t)
        {
            return t.Name.EndsWith("ButClick") ? t.Name.Substring(0, t.Name.Length - 5) : t.Name;
        }

        /// <summary>
        /// Fills every game component of a prefab being built, linking game-typed fields only
        /// within it.
        /// </summary>
        public static GameObject FillPrefab(GameObject prefab)
        {
            _prefab = prefab;
            try
            {
                foreach (var c in prefab.GetComponentsInChildren<MonoBehaviour>(true))
                    if (c.GetType().Assembly == GameAssembly)
                        Fill(c, c.transform);
            }
            finally { _prefab = null; }
            return prefab;
        }

        /// <summary>
        /// Fills every game component of the scene being built.
        /// </summary>
        public static void FillScene()
        {
            var scene = SceneManager.GetActiveScene();
            _made.RemoveWhere(g => g == null);
            foreach (var go in Engine.AllObjects().Where(g => g.scene == scene && !_made.Contains(g)).ToArray())
                foreach (var c in go.GetComponents<MonoBehaviour>())
                    if (c.GetType().Assembly == GameAssembly)
                        Fill(c, c.transform);
        }

        /// <summary>
        /// Fills a component's (or a nested serializable object's) empty serialized fields: strings
        /// become "", lists and arrays empty, nested serializable classes new, engine components
        /// and GameObjects new children, game components the builder's object of that type or else
        /// a new child; abstract types stay empty.
        /// </summary>
        public static void Fill(object target, Transform holder)
        {
            for (var t = target.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f))
                        continue;
                    var value = f.GetValue(target);
                    var type = f.FieldType;
                    if (typeof(UnityEngine.Object).IsAssignableFrom(type))
                    {
                        if (!((UnityEngine.Object)value == null))
                            continue;
                        var made = Make(type, f.Name, holder);
                        if (made != null)
                            f.SetValue(target, made);
                    }
                    else if (typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(type))
                    {
                        if (value == null && !type.IsAbstract)
                            f.SetValue(target, Activator.CreateInstance(type));
                    }
                    else if (type == typeof(string))
                    {
                        if (value == null)
                            f.SetValue(target, "");
                    }
                    else if (type.IsArray)
                    {
                        if (value == null)
                            f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                        else
                            FillItems((IEnumerable)value, type.GetElementType(), holder, f.Name);
                        if (type.GetElementType() == typeof(AudioClip) && ((Array)f.GetValue(target)).Length == 0)
                            f.SetValue(target, new[] { new AudioClip() });
                    }
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        if (value == null)
                            f.SetValue(target, Activator.CreateInstance(type));
                        else
                            FillItems((IEnumerable)value, type.GetGenericArguments()[0], holder, f.Name);
                    }
                    else if (Nested(type))
                    {
                        if (value == null)
                        {
                            value = Activator.CreateInstance(type, true);
                            f.SetValue(target, value);
                        }
                        var child = Child(Cap(f.Name), holder);
                        Fill(value, child.transform);
                        if (child.transform.childCount == 0 && child.GetComponents<Component>().Length == 1 && !IsSelfUsed(value, child))
                            UnityEngine.Object.DestroyImmediate(child);
                    }
                }
        }

        static void FillItems(IEnumerable items, Type type, Transform holder, string name)
        {
            if (!Nested(type))
                return;
            int i = 0;
            foreach (var item in items)
                if (item != null)
                    Fill(item, Child(Cap(name) + (i++), holder).transform);
        }

        static bool IsSelfUsed(object value, GameObject child)
        {
            foreach (var f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var v = f.GetValue(value) as UnityEngine.Object;
                if (v is GameObject g ? g == child : v is Component c && c != null && c.gameObject == child)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Serialized fields, less hidden ones and public runtime state ("_name").
        /// </summary>
        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)
                || f.Name.StartsWith("_") || f.GetCustomAttribute<HideInInspector>() != null)
                return false;
            return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        static bool Nested(Type t)
        {
            return t.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.GetCustomAttribute<SerializableAttribute>() != null
                && t.Assembly != typeof(object).Assembly && !typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(t);
        }

        /// <summary>
        /// The object for one empty UnityEngine.Object field; sounds, materials and atlases are
        /// blank, other assets (sprites, cards) stay empty.
        /// </summary>
        static UnityEngine.Object Make(Type type, string field, Transform holder)
        {
            bool self = SelfNames.Contains(field);
            if (type == typeof(GameObject))
                return self ? holder.gameObject : Child(ChildName(field, holder), holder);
            if (type == typeof(Transform) || type == typeof(RectTransform))
                return self ? holder : Child(ChildName(field, holder), holder).transform;
            if (type == typeof(AudioClip) || type == typeof(UnityEngine.U2D.SpriteAtlas))
                return (UnityEngine.Object)Activator.CreateInstance(type);
            if (type == typeof(Material))
                return new Material(Shader.Find("Standard"));
            if (!typeof(Component).IsAssignableFrom(type))
                return null;
            if (type.IsAbstract)
                return null;
            if (type.Assembly == GameAssembly)
            {
                if (_depth > 4)
                    return null;
                var found = (_prefab != null ? _prefab.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject) : Engine.AllObjects())
                    .Where(g => !_made.Contains(g))
                    .Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
                if (found != null)
                    return found;
                var go = Child(type.Name.EndsWith("ButClick") ? NameOf(type) : ChildName(field, holder), holder);
                var made = go.AddComponent(type);
                _depth++;
                try { Fill(made, go.transform); }
                finally { _depth--; }
                return made;
            }
            if (self)
                return holder.GetComponent(type) ?? holder.gameObject.AddComponent(type);
            return Child(ChildName(field, holder), holder).AddComponent(type);
        }

        /// <summary>
        /// Generic field names ("text", "image"...) are prefixed with the holder's name, so the
        /// child reads "ClipText" rather than "Text".
        /// </summary>
        static string ChildName(string field, Transform holder)
        {
            return Generic.Contains(field) ? holder.name + Cap(field) : Cap(field);
        }

        static GameObject Child(string name, Transform holder)
        {
            var go = Obj(name, holder);
            _made.Add(go);
            return go;
        }

        static string Cap(string s)
        {
            s = s.TrimStart('_');
            return s.Length == 0 ? s : char.ToUpper(s[0]) + s.Substring(1);
        }
    }
}
