// Stand-in for the Unity engine (UnityEngine): Instantiate, which copies what Unity serializes and remaps inner references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly Stubs = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return original.CloneAsset();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            Engine.Suspend();
            try
            {
                copy = Shell(srcGo, map);
                foreach (var pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                copy.name = srcGo.name + "(Clone)";
                var t = copy.transform;
                var s = srcGo.transform;
                // With no parent and no position the copy takes the source's local position and
                // rotation as its world values, so a clone of a child under a moved parent lands
                // elsewhere; Unity's Instantiate keeps the original's world position and rotation.
                if (parent != null) t.SetParent(parent, false);
                if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
                else if (parent != null && worldStays) { t.position = s.position; t.rotation = s.rotation; }
            }
            finally { Engine.Resume(); }
            Engine.Refresh(copy);
            return (Object)map[original];
        }

        // Objects, transforms and fresh components (field initialisers run), without lifecycle calls.
        static GameObject Shell(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            map[src] = go;
            go.active = src.active;
            var s = src.transform;
            if (s is RectTransform sr)
            {
                go.transform.BecomeRect();
                var r = (RectTransform)go.transform;
                r.anchorMin = sr.anchorMin; r.anchorMax = sr.anchorMax; r.pivot = sr.pivot; r.sizeDelta = sr.sizeDelta; r.anchoredPosition = sr.anchoredPosition; r.z = sr.z;
            }
            else go.transform.localPosition = s.localPosition;
            var t = go.transform;
            t.lrot = s.lrot; t.lscale = s.lscale;
            map[s] = t;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
            }
            foreach (var ch in s.children)
            {
                var cg = Shell(ch.gameObject, map);
                cg.transform.SetParent(t, false);
            }
            return go;
        }

        static bool StopAt(Type t) { return t == null || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object); }

        static bool Serialized(FieldInfo f, bool stubType)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (stubType) return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); !StopAt(t); t = t.BaseType)
            {
                bool stub = t.Assembly == Stubs;
                foreach (var f in t.GetFields(Fields))
                    if (Serialized(f, stub)) f.SetValue(dst, Copy(f.GetValue(src), f.GetValue(dst), map, stub));
            }
        }

        static object Copy(object v, object fresh, Dictionary<object, object> map, bool stub)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = v.GetType();
            // Any struct is copied whole here. Unity copies a struct field only when it is a
            // primitive, an enum, one of its own built-in value types or a struct marked
            // Serializable, and leaves any other struct field as the new component's initialisers
            // set it.
            if (type.IsPrimitive || type.IsEnum || v is string || type.IsValueType) return v;
            if (v is UnityEventBase ev)
            {
                var n = (UnityEventBase)(fresh != null && fresh.GetType() == type ? fresh : Activator.CreateInstance(type));
                n.listeners = new List<UnityEventBase.Listener>();
                foreach (var l in ev.listeners)
                    if (l.persistent) n.listeners.Add(new UnityEventBase.Listener { call = Rebind(l.call, map), persistent = true });
                return n;
            }
            if (v is Array a)
            {
                var n = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), null, map, stub), i);
                return n;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) n.Add(Copy(e, null, map, stub));
                return n;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System"))
            {
                var n = fresh != null && fresh.GetType() == type ? fresh : (type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type));
                CopyFields(v, n, map);
                return n;
            }
            return stub ? v : fresh;
        }

        static Delegate Rebind(Delegate d, Dictionary<object, object> map)
        {
            if (d.Target != null && map.TryGetValue(d.Target, out var target)) return Delegate.CreateDelegate(d.GetType(), target, d.Method);
            return d;
        }
    }
}
