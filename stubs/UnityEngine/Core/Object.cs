// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component and their equality, finding and destroying.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal bool destroyed;
        int id = ++nextId;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value ?? ""; } }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }

        internal static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if ((object)b == null) return !Alive(a);
            if ((object)a == null) return !Alive(b);
            return false;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        internal Object CloneAsset() { var c = (Object)MemberwiseClone(); c.id = ++nextId; return c; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!Alive(obj)) return;
            if (t > 0f) Engine.delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else if (!Engine.pendingDestroys.Contains(obj)) Engine.pendingDestroys.Add(obj);
        }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj, true); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // A child object's whole root is moved to the kept scene. Unity accepts only root
            // GameObjects or components on them, and for a child it warns and keeps nothing.
            var root = go.transform.root.gameObject;
            Engine.MoveRoot(root, Engine.DontDestroyScene);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)Engine.FindAll(typeof(T), false).FirstOrDefault(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal SceneData sceneData;

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.Suspend();
            try
            {
                var t = new Transform();
                Attach(t);
                Engine.MoveRoot(this, Engine.SceneForNew());
                foreach (var c in components) AddComponent(c);
            }
            finally { Engine.Resume(); }
            if (!Engine.Suspended) Engine.Refresh(this);
        }

        internal void Attach(Component c) { c.go = this; components.Add(c); }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) transform.BecomeRect();
                return transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!Engine.Suspended) Engine.Refresh(this, c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() { return Comps(typeof(T), false, false, true).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)Comps(typeof(T), true, false, includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Comps(typeof(T), true, false, includeInactive).Cast<T>().ToArray(); }
        public T GetComponentInParent<T>(bool includeInactive) { return (T)(object)Comps(typeof(T), false, true, includeInactive).FirstOrDefault(); }

        internal IEnumerable<Component> Comps(Type type, bool down, bool up, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy || (!down && !up))
                foreach (var c in components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            if (down)
                foreach (var ch in transform.children.ToArray())
                    foreach (var c in ch.gameObject.Comps(type, true, false, includeInactive)) yield return c;
            if (up && transform.parent != null)
                foreach (var c in transform.parent.gameObject.Comps(type, false, true, includeInactive)) yield return c;
        }

        public static GameObject Find(string name) { return Engine.FindByName(name); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(false); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set { if (enabledFlag == value) return; enabledFlag = value; if (go != null && !Engine.Suspended) Engine.Refresh(go, this); }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy; } }
    }
}
