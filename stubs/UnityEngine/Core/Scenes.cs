// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes built by the builders the host registers.
using System;
using System.Linq;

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
    }

    public static class SceneManager
    {
        public static int sceneCount { get { return Engine.scenes.Count; } }
        public static Scene GetSceneAt(int index) { return new Scene(Engine.scenes[index]); }
        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Engine.registered.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            return new AsyncOperation().Schedule(() => Engine.LoadScene(sceneName, mode));
        }

        static SceneData Named(string name) { return Engine.scenes.FirstOrDefault(s => s.name == name); }
        [Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(string sceneName) { var s = Named(sceneName); Engine.UnloadScene(s); return s != null; }
        public static AsyncOperation UnloadSceneAsync(string sceneName) { var s = Named(sceneName); return s == null ? null : new AsyncOperation().Schedule(() => Engine.UnloadScene(s)); }
        public static AsyncOperation UnloadSceneAsync(Scene scene) { return scene.data == null ? null : new AsyncOperation().Schedule(() => Engine.UnloadScene(scene.data)); }
    }
}
