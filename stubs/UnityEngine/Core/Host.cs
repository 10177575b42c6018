// Stand-in for the Unity engine (UnityEngine): the host's side of the engine, which runs frames, raises input and reads the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // What a component shows on screen (text, sprite or texture name, uv rectangle); null or empty shows nothing.
    public interface IShown { string Shows(); }

    public static class Host
    {
        static string dataFolder;
        internal static bool quit;

        public static string DataFolder
        {
            get
            {
                if (dataFolder == null)
                {
                    var env = Environment.GetEnvironmentVariable("CUBEOLOGY_DATA");
                    dataFolder = string.IsNullOrEmpty(env) ? Path.Combine(Environment.CurrentDirectory, "data") : env;
                }
                Directory.CreateDirectory(dataFolder);
                return dataFolder;
            }
            set { dataFolder = value; PlayerPrefs.Reload(); }
        }

        public static event Action Resetting;
        public static bool QuitRequested { get { return quit; } }
        public static Func<string, string> FileDialog;
        public static Func<HttpRequestMessage, HttpResponseMessage> WebHandler;
        public static event Action<Vector2, bool> Panned;

        public static void Reset()
        {
            Engine.ResetAll();
            Time.Reset();
            Input.Reset();
            UnityEngine.Screen.Reset();
            Application.targetFrameRate = -1;
            Application.ClearLogHandlers();
            PlayerPrefs.Reload();
            Resources.Clear();
            Advertisements.Advertisement.Reset();
            EventSystem.current = null;
            quit = false;
            Resetting?.Invoke();
        }

        public static void RegisterScene(string name, Action build)
        {
            if (!Engine.registered.ContainsKey(name)) Engine.registeredOrder.Add(name);
            Engine.registered[name] = build;
        }

        public static void LoadScene(string name) { Engine.LoadScene(name, LoadSceneMode.Single); }

        public static void Step() { Engine.Step(); }

        public static void Wait(float seconds)
        {
            double passed = 0;
            while (passed + 1e-6 < seconds)
            {
                Engine.Step();
                passed += Time.unscaledDeltaTime;
            }
        }

        public static void Post(Action action) { lock (Engine.posted) Engine.posted.Add(action); }

        public static GameObject Find(string name) { return Engine.FindByName(name); }

        static Vector2 ScreenPoint(GameObject go)
        {
            if (go.transform is RectTransform rt) return rt.TransformPoint(rt.rect.center);
            return go.transform.position;
        }

        static PointerEventData Pointer(GameObject go, Vector2 pos)
        {
            Input.mousePosition = pos;
            return new PointerEventData(EventSystem.current) { position = pos, pointerEnter = go };
        }

        static GameObject Press(GameObject go, PointerEventData ev)
        {
            var press = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(go, ev, (h, d) => h.OnPointerDown((PointerEventData)d))
                ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            ev.pointerPress = press;
            return press;
        }

        // A tap reaches only what shows on screen: the object or one of its children.
        public static void Click(GameObject go)
        {
            if (Shrunk(go.transform) || !go.GetComponentsInChildren<Component>().Any(c => c is IShown && (!(c is Behaviour b) || b.enabled))) return;
            // The pointer events go straight to the given object's hierarchy, with no raycast from
            // the screen point as Unity's input module does. So an object covered by another one
            // still receives the tap.
            var ev = Pointer(go, ScreenPoint(go));
            var press = Press(go, ev);
            ExecuteEvents.Execute<IPointerUpHandler>(press, ev, (h, d) => h.OnPointerUp((PointerEventData)d));
            if (press != null && press == ExecuteEvents.GetEventHandler<IPointerClickHandler>(go))
                ExecuteEvents.Execute<IPointerClickHandler>(press, ev, (h, d) => h.OnPointerClick((PointerEventData)d));
            Engine.FlushDestroys();
        }

        public static void Drag(GameObject go, Vector2 delta)
        {
            const int steps = 5;
            var ev = Pointer(go, ScreenPoint(go));
            var press = Press(go, ev);
            var drag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
            ev.pointerDrag = drag;
            Engine.Step();
            for (int i = 0; i < steps; i++)
            {
                var step = delta / steps;
                ev.position += step;
                ev.delta = step;
                Input.mousePosition = ev.position;
                ev.pointerEnter = HitTest(ev.position) ?? go;
                if (i == 0)
                {
                    ev.dragging = true;
                    ExecuteEvents.Execute<IBeginDragHandler>(drag, ev, (h, d) => h.OnBeginDrag((PointerEventData)d));
                }
                ExecuteEvents.Execute<IDragHandler>(drag, ev, (h, d) => h.OnDrag((PointerEventData)d));
                Panned?.Invoke(step, false);
                Engine.Step();
            }
            ev.delta = Vector2.zero;
            ExecuteEvents.Execute<IPointerUpHandler>(press, ev, (h, d) => h.OnPointerUp((PointerEventData)d));
            ExecuteEvents.Execute<IEndDragHandler>(drag, ev, (h, d) => h.OnEndDrag((PointerEventData)d));
            ev.dragging = false;
            Panned?.Invoke(Vector2.zero, true);
            Engine.FlushDestroys();
        }

        // The topmost active object with something shown (a raycast target) whose rectangle holds the point.
        static GameObject HitTest(Vector2 p)
        {
            GameObject hit = null;
            foreach (var g in Engine.AllObjects(false))
            {
                if (!(g.transform is RectTransform rt) || !g.components.Any(c => c is IShown && RaycastTarget(c))) continue;
                if (rt.WorldRect().Contains(p)) hit = g;
            }
            return hit;
        }

        static bool RaycastTarget(Component c)
        {
            if (c is Behaviour b && !b.isActiveAndEnabled) return false;
            var prop = c.GetType().GetProperty("raycastTarget");
            return prop == null || !(prop.GetValue(c) is bool v) || v;
        }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static List<string> Screen()
        {
            var lines = new List<string>();
            foreach (var g in Engine.AllObjects(false))
            {
                if (Shrunk(g.transform)) continue;
                var shows = g.components.Where(c => c is IShown && !c.destroyed && (!(c is Behaviour b) || b.enabled))
                    .Select(c => ((IShown)c).Shows()).Where(s => !string.IsNullOrEmpty(s)).ToList();
                if (shows.Count > 0) lines.Add(Engine.PathOf(g) + ": " + string.Join(" | ", shows));
            }
            return lines;
        }

        // A dialog tweened out to scale zero stays active but shows nothing.
        static bool Shrunk(Transform t)
        {
            for (; t != null; t = t.parent) if (t.localScale.x == 0f || t.localScale.y == 0f) return true;
            return false;
        }
    }
}
