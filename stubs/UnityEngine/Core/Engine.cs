// Stand-in for the Unity engine (UnityEngine): the player loop, lifecycle messages, scenes' objects and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal sealed class SceneData
    {
        public string name;
        public int buildIndex;
        public readonly List<GameObject> roots = new List<GameObject>();
        public SceneData(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    internal static class Engine
    {
        static int suspend;
        internal static bool Suspended { get { return suspend > 0; } }
        internal static void Suspend() { suspend++; }
        internal static void Resume() { suspend--; }

        internal static readonly List<SceneData> scenes = new List<SceneData>();
        internal static SceneData activeScene, buildingScene;
        internal static SceneData DontDestroyScene = new SceneData("DontDestroyOnLoad", -1);
        internal static readonly Dictionary<string, Action> registered = new Dictionary<string, Action>();
        internal static readonly List<string> registeredOrder = new List<string>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static readonly List<Action> posted = new List<Action>();

        internal static SceneData SceneForNew()
        {
            if (buildingScene != null) return buildingScene;
            if (activeScene == null) { activeScene = new SceneData("Untitled", -1); scenes.Add(activeScene); }
            return activeScene;
        }

        internal static void MoveRoot(GameObject go, SceneData scene)
        {
            go.sceneData?.roots.Remove(go);
            go.sceneData = scene;
            scene.roots.Add(go);
        }

        static IEnumerable<GameObject> Walk(GameObject go, bool includeInactive)
        {
            if (go.destroyed || (!includeInactive && !go.active)) yield break;
            yield return go;
            foreach (var t in go.transform.children.ToArray())
                foreach (var g in Walk(t.gameObject, includeInactive)) yield return g;
        }

        internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            foreach (var s in scenes.Concat(new[] { DontDestroyScene }).ToArray())
                foreach (var r in s.roots.ToArray())
                    foreach (var g in Walk(r, includeInactive)) yield return g;
        }

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject)) return AllObjects(includeInactive).Cast<Object>();
            return AllObjects(includeInactive).SelectMany(g => g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>());
        }

        internal static string PathOf(GameObject go)
        {
            var t = go.transform;
            string p = go.name;
            while ((t = t.parent) != null) p = t.name + "/" + p;
            return p;
        }

        // "NAME#k" names the k-th active match of NAME (1 first).
        internal static GameObject FindByName(string name)
        {
            int k = 1, hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash); else k = 1;
            string full = name.TrimStart('/');
            return AllObjects(false).Where(g => !name.Contains("/") ? g.name == name : PathOf(g) == full || (!name.StartsWith("/") && PathOf(g).EndsWith("/" + full))).Skip(k - 1).FirstOrDefault();
        }

        // Lifecycle: brings each behaviour's Awake/OnEnable/OnDisable state in line with its object's activity.
        internal static void Refresh(GameObject go, Component only = null)
        {
            if (Suspended || go == null || go.destroyed) return;
            if (only != null) { RefreshOne(only as MonoBehaviour); return; }
            foreach (var c in go.components.ToArray()) RefreshOne(c as MonoBehaviour);
            foreach (var t in go.transform.children.ToArray()) Refresh(t.gameObject);
        }

        static void RefreshOne(MonoBehaviour mb)
        {
            if (mb == null || mb.go == null) return;
            bool act = mb.go.activeInHierarchy;
            if (act && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); act = mb.go.activeInHierarchy; }
            if (mb.destroyed) return;
            bool want = act && mb.enabledFlag;
            if (want && !mb.onEnabled) { mb.onEnabled = true; Call(mb, "OnEnable"); }
            else if (!want && mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
            if (!mb.go.activeInHierarchy) foreach (var c in mb.coroutines.ToArray()) c.Stop();
        }

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static MethodInfo Method(Type type, string name, bool withArg)
        {
            if (!methods.TryGetValue(type, out var map)) methods[type] = map = new Dictionary<string, MethodInfo>();
            string key = withArg ? name + "(1)" : name;
            if (map.TryGetValue(key, out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name).ToArray();
                m = (withArg ? found.FirstOrDefault(x => x.GetParameters().Length == 1) : null) ?? found.FirstOrDefault(x => x.GetParameters().Length == 0);
            }
            return map[key] = m;
        }


        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Method(mb.GetType(), name, arg != null);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                if (c.owner.destroyed) { c.Stop(); return; }
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.Stop(); return; }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waiting = y;
                c.frame = Time.frameCount;
                if (y is WaitForSeconds w) c.until = Time.timeAsDouble + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waiting)
            {
                case WaitForSeconds _: return Time.frameCount > c.frame && Time.timeAsDouble + 1e-6 >= c.until;
                case Coroutine o: return o.done;
                case AsyncOperation op: return op.isDone;
                // Every other yielded value waits exactly one frame and resumes after the next
                // Update. In Unity, WaitForEndOfFrame resumes at the end of the same frame and
                // WaitForFixedUpdate resumes after the physics step.
                default: return Time.frameCount > c.frame;
            }
        }

        static void RunCoroutines(List<MonoBehaviour> mbs)
        {
            foreach (var mb in mbs)
                foreach (var c in mb.coroutines.ToArray())
                    if (!c.done && Ready(c)) Advance(c);
        }

        static List<MonoBehaviour> Behaviours(bool includeInactive)
        {
            return AllObjects(includeInactive).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Step()
        {
            // The clock moves by a fixed 1/targetFrameRate per frame, so a target of 30 gives 1/30
            // s and an unset target gives 1/60 s. Unity measures the real time that passed
            // instead.
            Time.Advance(1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60));
            Input.BeginFrame();
            Action[] actions;
            lock (posted) { actions = posted.ToArray(); posted.Clear(); }
            foreach (var a in actions)
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
            foreach (var op in operations.ToArray()) if (op.TryFinish()) operations.Remove(op);
            foreach (var d in delayedDestroys.ToArray())
                if (Time.time + 1e-6 >= d.Key) { delayedDestroys.Remove(d); Object.Destroy(d.Value); }

            var mbs = Behaviours(false);
            foreach (var mb in mbs)
                if (mb.onEnabled && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                }
            foreach (var mb in mbs) if (mb.onEnabled && mb.started && !mb.destroyed) Call(mb, "Update");
            RunCoroutines(mbs);
            foreach (var mb in Behaviours(true))
                foreach (var inv in mb.invokes.ToArray())
                {
                    if (mb.destroyed || !mb.invokes.Contains(inv) || Time.timeAsDouble + 1e-6 < inv.at) continue;
                    if (inv.rate < 0) mb.invokes.Remove(inv);
                    else inv.at += Math.Max(inv.rate, 1e-3);
                    Call(mb, inv.method);
                }
            foreach (var mb in mbs) if (mb.onEnabled && mb.started && !mb.destroyed) Call(mb, "LateUpdate");
            FlushDestroys();
            Input.EndFrame();
        }

        internal static void FlushDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                var list = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (var o in list) DestroyNow(o, true);
            }
        }

        static void Collect(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (var t in g.transform.children.ToArray()) Collect(t.gameObject, all);
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { foreach (var r in mb.coroutines.ToArray()) r.Stop(); mb.invokes.Clear(); mb.onEnabled = false; }
        }

        internal static void DestroyNow(Object o, bool callbacks)
        {
            if (!Object.Alive(o)) return;
            if (o is GameObject g)
            {
                var all = new List<GameObject>();
                Collect(g, all);
                if (callbacks)
                {
                    foreach (var x in all)
                        foreach (var mb in x.components.OfType<MonoBehaviour>().ToArray())
                            if (mb.onEnabled && !mb.destroyed) { mb.onEnabled = false; Call(mb, "OnDisable"); }
                    foreach (var x in all)
                        foreach (var mb in x.components.OfType<MonoBehaviour>().ToArray())
                            if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                }
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                else g.sceneData?.roots.Remove(g);
                foreach (var x in all) { x.destroyed = true; foreach (var c in x.components) Kill(c); }
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (callbacks && c is MonoBehaviour mb)
                {
                    if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                Kill(c);
                c.go?.components.Remove(c);
            }
            else o.destroyed = true;
        }

        // Scenes
        internal static SceneData LoadScene(string name, LoadSceneMode mode)
        {
            if (!registered.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            // The old scenes are destroyed and the new one is built and woken before this call
            // returns. Unity's LoadScene completes only in the following frame.
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in scenes.ToArray()) UnloadScene(s);
                FlushDestroys();
            }
            var sd = new SceneData(name, registeredOrder.IndexOf(name));
            scenes.Add(sd);
            if (mode == LoadSceneMode.Single || activeScene == null) activeScene = sd;
            var prev = buildingScene;
            buildingScene = sd;
            Suspend();
            try { build(); }
            finally { Resume(); buildingScene = prev; }
            foreach (var r in sd.roots.ToArray()) Refresh(r);
            return sd;
        }

        internal static void UnloadScene(SceneData sd)
        {
            if (sd == null || !scenes.Contains(sd)) return;
            foreach (var r in sd.roots.ToArray()) DestroyNow(r, true);
            scenes.Remove(sd);
            if (activeScene == sd) activeScene = scenes.FirstOrDefault();
        }

        internal static void ResetAll()
        {
            foreach (var s in scenes.Concat(new[] { DontDestroyScene }).ToArray())
                foreach (var r in s.roots.ToArray()) DestroyNow(r, false);
            scenes.Clear();
            DontDestroyScene.roots.Clear();
            activeScene = buildingScene = null;
            suspend = 0;
            pendingDestroys.Clear(); delayedDestroys.Clear(); operations.Clear(); posted.Clear();
        }
    }
}
