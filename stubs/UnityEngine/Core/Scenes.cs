// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes built by the builders the host registers.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }
        public string name { get { return data?.name; } }
        public int buildIndex { get { return data != null ? data.buildIndex : -1; } }
        public bool isLoaded { get { return data != null && data.loaded; } }
        public int rootCount { get { return data != null ? data.roots.Count : 0; } }
        public string path { get { return data == null ? "" : "Assets/Scenes/" + data.name + ".unity"; } }
        public bool IsValid() { return data != null; }
        public GameObject[] GetRootGameObjects() { return data == null ? new GameObject[0] : data.roots.ToArray(); }
        public static bool operator ==(Scene a, Scene b) { return a.data == b.data; }
        public static bool operator !=(Scene a, Scene b) { return a.data != b.data; }
        public override bool Equals(object o) { return o is Scene s && s.data == data; }
        public override int GetHashCode() { return data == null ? 0 : data.GetHashCode(); }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        internal static void RaiseLoaded(SceneData s, LoadSceneMode m) { sceneLoaded?.Invoke(new Scene(s), m); }
        internal static void RaiseUnloaded(SceneData s) { sceneUnloaded?.Invoke(new Scene(s)); }

        public static int sceneCount { get { return Engine.scenes.Count; } }
        public static int sceneCountInBuildSettings { get { return Engine.registeredOrder.Count; } }
        public static Scene GetSceneAt(int index) { return new Scene(Engine.scenes[index]); }
        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
        public static Scene GetSceneByName(string name) { return new Scene(Engine.scenes.FirstOrDefault(s => s.name == name)); }
        public static Scene GetSceneByBuildIndex(int index) { return new Scene(Engine.scenes.FirstOrDefault(s => s.buildIndex == index)); }
        public static bool SetActiveScene(Scene scene)
        {
            if (scene.data == null || !Engine.scenes.Contains(scene.data)) return false;
            var old = new Scene(Engine.activeScene);
            Engine.activeScene = scene.data;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            new AsyncOperation().Schedule(() => Engine.LoadScene(sceneName, mode));
        }
        public static void LoadScene(int index, LoadSceneMode mode = LoadSceneMode.Single) { LoadScene(Engine.registeredOrder[index], mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Engine.registered.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            return new AsyncOperation().Schedule(() => Engine.LoadScene(sceneName, mode));
        }
        public static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode = LoadSceneMode.Single) { return LoadSceneAsync(Engine.registeredOrder[index], mode); }

        static SceneData Named(string name) { return Engine.scenes.FirstOrDefault(s => s.name == name); }
        [Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(string sceneName) { var s = Named(sceneName); Engine.UnloadScene(s); return s != null; }
        [Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(Scene scene) { Engine.UnloadScene(scene.data); return scene.data != null; }
        [Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(int index) { return UnloadScene(Engine.registeredOrder[index]); }
        public static AsyncOperation UnloadSceneAsync(string sceneName) { var s = Named(sceneName); return s == null ? null : new AsyncOperation().Schedule(() => Engine.UnloadScene(s)); }
        public static AsyncOperation UnloadSceneAsync(Scene scene) { return scene.data == null ? null : new AsyncOperation().Schedule(() => Engine.UnloadScene(scene.data)); }
        public static AsyncOperation UnloadSceneAsync(int index) { return UnloadSceneAsync(Engine.registeredOrder[index]); }
    }
}
