// Stands in for the Unity engine: Object.Instantiate. A GameObject tree is cloned with its components; fields are
// copied by reflection (the game's serialized fields, as Unity copies them, and every field of the stand-in classes),
// lists, arrays and [Serializable] objects deeply, and references to objects inside the tree point to the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // With a position the clone is placed there in the world; without, it keeps the original's local place under parent.
        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return CloneAsset(original);

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root;
            Engine.BeginDefer();
            try
            {
                root = CloneTree(srcGo, map, pairs);
                foreach (var (src, dst) in pairs) CopyComponent(src, dst, map);
                root.name = srcGo.name + "(Clone)";
                var t = root.transform;
                // The clone's transform holds the original's local values.
                if (parent != null) t.SetParent(parent, false);
                if (position.HasValue)
                {
                    t.position = position.Value;
                    t.rotation = rotation.Value;
                }
                else if (parent == null)
                {
                    t.position = srcGo.transform.position;
                    t.rotation = srcGo.transform.rotation;
                }
            }
            finally { Engine.EndDefer(); }
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name, src.transform.GetType()) { tag = src.tag, layer = src.layer };
            dst.m_active = src.m_active;
            map[src] = dst;
            map[src.transform] = dst.transform;
            pairs.Add((src.transform, dst.transform));
            foreach (var c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var cc = Engine.AddRaw(dst, c.GetType());
                map[c] = cc;
                pairs.Add((c, cc));
            }
            foreach (var child in src.transform.m_children)
            {
                var cd = CloneTree(child.gameObject, map, pairs);
                cd.transform.m_parent = dst.transform;
                dst.transform.m_children.Add(cd.transform);
            }
            return dst;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Transform st)
            {
                var dt = (Transform)dst;
                dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            }
            if (src is Behaviour sb) ((Behaviour)dst).m_enabled = sb.m_enabled;
            CopyFields(src, dst, map, false);
        }

        static bool IsBase(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
            || t == typeof(Transform) || t == typeof(ScriptableObject) || t == typeof(object) || t == null;

        // The stand-ins' own classes copy every field; the game's classes copy what Unity serializes.
        static bool Copies(FieldInfo f, bool all)
        {
            if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (all || f.DeclaringType.Assembly == Engine.EngineAssembly) return !f.IsInitOnly || all;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && Serializable(f.FieldType);
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract && !t.IsArray) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.Assembly == Engine.EngineAssembly || t.IsDefined(typeof(SerializableAttribute), false) && !IsSystem(t);
        }

        static bool IsSystem(Type t) => t.Namespace != null && t.Namespace.StartsWith("System");

        static void CopyFields(object src, object dst, Dictionary<object, object> map, bool all)
        {
            for (var t = src.GetType(); !IsBase(t); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (Copies(f, all)) f.SetValue(dst, Copy(f.GetValue(src), map));
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            // A struct comes back as the same boxed value, so lists and references held inside it
            // are neither copied nor pointed at the clones. Unity serializes a [Serializable]
            // struct's fields as it does a class's.
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (map.TryGetValue(v, out var done)) return done;
            switch (v)
            {
                case Delegate d:
                {
                    Delegate r = null;
                    foreach (var x in d.GetInvocationList())
                        r = Delegate.Combine(r, x.Target != null && map.TryGetValue(x.Target, out var nt) ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x);
                    return r;
                }
                case Array a:
                {
                    var na = Array.CreateInstance(t.GetElementType(), a.Length);
                    map[v] = na;
                    for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                    return na;
                }
                case IList list when t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>):
                {
                    var nl = (IList)Activator.CreateInstance(t);
                    map[v] = nl;
                    foreach (var x in list) nl.Add(Copy(x, map));
                    return nl;
                }
                case IDictionary dict when t.IsGenericType:
                {
                    var nd = (IDictionary)Activator.CreateInstance(t);
                    map[v] = nd;
                    foreach (DictionaryEntry e in dict) nd[Copy(e.Key, map)] = Copy(e.Value, map);
                    return nd;
                }
            }
            if (t.Assembly != Engine.EngineAssembly && (!t.IsDefined(typeof(SerializableAttribute), false) || IsSystem(t))) return v;
            var n = RuntimeHelpers.GetUninitializedObject(t);
            map[v] = n;
            // Every field of a nested [Serializable] object is copied here, private and
            // non-serialized ones included. Unity copies only the fields it serializes, which are
            // the public ones and those marked SerializeField.
            CopyFields(v, n, map, true);
            return n;
        }

        // Assets (materials, ScriptableObjects, sprites...) are copied field by field into a new object.
        static Object CloneAsset(Object original)
        {
            var t = original.GetType();
            var n = (Object)RuntimeHelpers.GetUninitializedObject(t);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [original] = n };
            // For a game ScriptableObject this copies every non-constant field, serialized or not.
            // Unity's clone of such an asset carries only its serialized fields.
            for (var ty = t; ty != typeof(Object); ty = ty.BaseType)
                foreach (var f in ty.GetFields(Fields))
                    if (!f.IsLiteral) f.SetValue(n, Copy(f.GetValue(original), map));
            n.m_id = Object.NextId();
            n.name = original.name + "(Clone)";
            return n;
        }
    }
}
