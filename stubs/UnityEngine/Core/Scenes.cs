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
    }

    public static class SceneManager
    {
        public static int sceneCount { get { return Engine.scenes.Count; } }
        public static Scene GetSceneAt(int index) { return new Scene(Engine.scenes[index]); }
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
    }
}
