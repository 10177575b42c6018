// Stand-in for the frame updaters the GoKit and SuperInvoke plug-ins keep: a hidden object whose Update ticks them.
using UnityEngine;

internal sealed class PluginClock : MonoBehaviour
{
    static PluginClock clock;
    static bool hooked;

    internal static void Ensure()
    {
        if (!hooked)
        {
            hooked = true;
            Host.Resetting += () => { clock = null; Go.Clear(); JacobGames.SuperInvoke.SuperInvoke.Clear(); };
        }
        if (clock != null) return;
        var go = new GameObject("[PluginClock]");
        Object.DontDestroyOnLoad(go);
        clock = go.AddComponent<PluginClock>();
    }

    void Update()
    {
        Go.Tick(Time.deltaTime);
        JacobGames.SuperInvoke.SuperInvoke.Tick();
    }
}
