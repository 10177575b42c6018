// Scene-building kit: objects, components, serialized fields and wired listeners, as a Unity scene file holds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Build
{
    /// <summary>
    /// Made on first use by Prefabs and held in a static, so it outlives the scene that made it.
    /// </summary>
    static Transform prefabs;

    // A new object; UI objects (under a RectTransform, or rect true) get a RectTransform. While a scene builds, the engine
    // holds Awake/OnEnable until the build ends, so fields set after AddComponent are in place when they run.
    public static GameObject Obj(string name, Transform parent = null, bool active = true, bool rect = false)
    {
        var go = rect || parent is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (!active) go.SetActive(false);
        // worldPositionStays false keeps the new object's local position, rotation and scale at
        // their defaults, rather than offsetting them to keep its world placement under the
        // parent.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        var c = go.AddComponent<T>();
        // Only the game's own components are filled. Engine, UI and TextMesh Pro components keep
        // the defaults their own code gives them. Fill runs before any Set, so values given to Set
        // replace the blanks.
        if (c.GetType().Assembly == typeof(HUD).Assembly) Fill(c);
        return c;
    }

    // As a scene file is read, the game's serialized fields of class types are never null: events, lists and
    // [Serializable] objects are created, arrays are empty and strings blank.
    static void Fill(object o)
    {
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        // Walks up the base classes while they are still the game's, so inherited private fields
        // are filled too. Fields declared on engine base classes are left alone.
        for (var t = o.GetType(); t != null && t.Assembly == typeof(HUD).Assembly; t = t.BaseType)
            foreach (var f in t.GetFields(all))
            {
                var ft = f.FieldType;
                // Skipped: [NonSerialized] and readonly fields, private fields without
                // [SerializeField], and any field already holding a value, such as one from its
                // initializer. Value-type fields match no branch below and keep their defaults.
                if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.GetValue(o) != null) continue;
                if (ft == typeof(string)) f.SetValue(o, "");
                else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                else if (typeof(UnityEventBase).IsAssignableFrom(ft) || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    || (ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(UnityEngine.Object).IsAssignableFrom(ft)))
                    f.SetValue(o, Activator.CreateInstance(ft, true));
            }
    }

    // A new object holding a T, its fields set from name/value pairs.
    public static T Comp<T>(string name, Transform parent = null, bool active = true, params object[] fields) where T : Component
    {
        return Set(Add<T>(Obj(name, parent, active)), fields);
    }

    // Sets serialized fields (public or private, base types too) from name/value pairs; converts GameObject <-> Component,
    // and lists/arrays to the field's collection type.
    public static T Set<T>(T target, params object[] fields)
    {
        // fields alternates name, value, name, value. Each step reads one pair, so an odd count
        // reads past the end.
        for (int i = 0; i < fields.Length; i += 2)
        {
            var name = (string)fields[i];
            FieldInfo f = null;
            // DeclaredOnly finds only fields declared on that class, so each base class is
            // searched in turn. The most derived declaration wins.
            for (var t = target.GetType(); f == null && t != null; t = t.BaseType)
                f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // A misspelled or renamed field stops the build here instead of leaving the field
            // unset.
            if (f == null) throw new MissingFieldException(target.GetType().Name, name);
            f.SetValue(target, Convert(fields[i + 1], f.FieldType));
        }
        return target;
    }

    // A plain serializable object (e.g. a private nested class) with its fields set.
    public static object New(Type type, params object[] fields)
    {
        // true allows private constructors, which nested serializable classes may have.
        return Set(Activator.CreateInstance(type, true), fields);
    }

    static object Convert(object v, Type type)
    {
        // A null stays null, and a value already of the field's type is stored as is.
        if (v == null || type.IsInstanceOfType(v)) return v;
        // A GameObject given for a component field stores that object's component of the field's
        // type.
        if (v is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
        if (v is Component c && type == typeof(GameObject)) return c.gameObject;
        // Strings are excluded because a string is itself a sequence of chars.
        if (v is IEnumerable items && !(v is string))
        {
            // The element type comes from the array or from the first generic argument. For
            // example, a List<object> of board objects becomes a list of the field's element type,
            // item by item.
            var et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
            foreach (var x in items) list.Add(Convert(x, et));
            if (!type.IsArray) return list;
            var arr = Array.CreateInstance(et, list.Count);
            list.CopyTo(arr, 0);
            return arr;
        }
        // An enum takes a member name such as "scraps", or an underlying number.
        if (type.IsEnum) return v is string e ? Enum.Parse(type, e) : Enum.ToObject(type, v);
        // What remains are numeric and similar conversions, e.g. an int 10 into a float field.
        return System.Convert.ChangeType(v, type);
    }

    // A listener as a scene file holds it.
    public static void Wire(UnityEvent e, UnityAction call)
    {
        e.AddListener(call);
    }

    public static void Wire<T>(UnityEvent<T> e, UnityAction<T> call)
    {
        e.AddListener(call);
    }

    public static RectTransform Size(GameObject go, float w, float h)
    {
        // Needs a RectTransform. On an object made without one, r is null and the next line
        // throws.
        var r = go.GetComponent<RectTransform>();
        r.sizeDelta = new Vector2(w, h);
        return r;
    }

    public static Canvas Canvas(string name, Transform parent = null, bool active = true)
    {
        var go = Obj(name, parent, active, true);
        var c = go.AddComponent<Canvas>();
        go.AddComponent<CanvasScaler>();
        return c;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick = null, string label = null, bool active = true)
    {
        var go = Obj(name, parent, active, true);
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        if (onClick != null) Wire(b.onClick, onClick);
        // The label child is named "Text"; B in the Main scene finds it in order to localize it.
        if (label != null) TMP("Text", go.transform, label);
        return b;
    }

    public static Toggle Toggle(string name, Transform parent, ToggleGroup group = null, bool isOn = false, string label = null)
    {
        var go = Obj(name, parent, true, true);
        go.AddComponent<Image>();
        var t = go.AddComponent<Toggle>();
        t.isOn = isOn;
        if (group != null) t.group = group;
        // The label child is named "Label"; the Main scene looks it up by that path.
        if (label != null) TMP("Label", go.transform, label);
        return t;
    }

    public static TextMeshProUGUI TMP(string name, Transform parent, string text = "", bool active = true)
    {
        var t = Obj(name, parent, active, true).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    public static Text Text(string name, Transform parent, string text = "", bool active = true)
    {
        var t = Obj(name, parent, active, true).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, Sprite sprite = null, bool active = true)
    {
        var i = Obj(name, parent, active, true).AddComponent<Image>();
        if (sprite != null) i.sprite = sprite;
        return i;
    }

    // (The field shows its own text; the placeholder is kept for the callers' readability.)
    public static TMP_InputField Input(string name, Transform parent)
    {
        var go = Obj(name, parent, true, true);
        go.AddComponent<Image>();
        return go.AddComponent<TMP_InputField>();
    }

    public static Sprite Sprite(string name)
    {
        // A blank 4x4 texture. The sprite covers all of it, with its pivot at the centre.
        var tex = new Texture2D(4, 4);
        tex.name = name;
        var s = UnityEngine.Sprite.Create(tex, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    public static AudioClip Clip(string name)
    {
        // One sample, one channel, 44100 Hz, not streamed: a named clip that is nearly empty.
        return AudioClip.Create(name, 1, 1, 44100, false);
    }

    // A unit cube: a mesh of the corners of its six faces, each with uv corners (0,0)..(1,1), and a renderer.
    // Nothing is drawn, so the mesh needs no triangles: the screen prints the uvs.
    public static GameObject Cube(string name, Transform parent = null, bool active = true)
    {
        var go = Obj(name, parent, active);
        var v = new List<Vector3>();
        var uv = new List<Vector2>();
        // Face f lies on axis f / 2, at +0.5 for even f and -0.5 for odd f. The other two axes
        // walk the corners: i = 0..3 gives (i % 2, i / 2) = (0,0), (1,0), (0,1), (1,1), each
        // shifted by -0.5. For example, f = 0, i = 3 is (0.5, 0.5, 0.5). That makes 24 vertices in
        // all.
        for (int f = 0; f < 6; f++)
            for (int i = 0; i < 4; i++)
            {
                var p = new float[3];
                p[f / 2] = f % 2 == 0 ? 0.5f : -0.5f;
                p[(f / 2 + 1) % 3] = i % 2 - 0.5f;
                p[(f / 2 + 2) % 3] = i / 2 - 0.5f;
                v.Add(new Vector3(p[0], p[1], p[2]));
                uv.Add(new Vector2(i % 2, i / 2));
            }
        var mesh = new Mesh();
        mesh.name = name;
        mesh.vertices = v.ToArray();
        mesh.uv = uv.ToArray();
        go.AddComponent<MeshFilter>().mesh = mesh;
        go.AddComponent<MeshRenderer>();
        return go;
    }

    // Prefabs live under an inactive root: never awake, never found, cloned by Instantiate.
    public static Transform Prefabs
    {
        get
        {
            // The engine's == treats a destroyed object as null, so a root lost with an earlier
            // scene is made again.
            if (prefabs == null) prefabs = Obj("Prefabs", null, false).transform;
            return prefabs;
        }
    }

    public static GameObject Prefab(string name, bool rect = true)
    {
        // rect defaults to true because the prefab root itself has a plain Transform, so UI
        // prefabs must ask for a RectTransform.
        return Obj(name, Prefabs, true, rect);
    }
}
