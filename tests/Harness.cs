using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the player does, in a fresh data folder, and drives it with the player's typed commands.
static class Game
{
    static bool registered;

    public static void Start(string scene = "Main")
    {
        // A new folder for every start, so no test sees the prefs or server state file left by
        // another one.
        var folder = Path.Combine(Path.GetTempPath(), "cubeology-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Host.DataFolder = folder;
        Restart(scene);
    }

    // Another run in the same data folder (the same device, started again).
    // device: what the device is, set before the scene loads (e.g. its screen).
    public static void Restart(string scene = "Main", Action device = null)
    {
        Host.Reset();
        // Statics are put back before the device setup and the scene load, so neither sees values
        // from the previous run.
        ReloadScripts();
        // The device action runs before the scene loads, so scripts set up at load already see,
        // for example, the screen size.
        if (device != null) device();
        Host.WebHandler = GameSparks.Server.GameSparksServer.HandleRest;
        // The scene builders are registered once per test process; later runs skip registering
        // them.
        if (!registered)
        {
            MainScene.Register();
            GameScenes.Register();
            LauncherScene.Register();
            registered = true;
        }
        Host.LoadScene(scene);
        Settle();
    }

    // Each run of the player is a new process: the scripts' static fields go back to the values they had at the first start
    // (fresh empty lists and events, no instances), as Unity's domain reload does.
    static List<Tuple<FieldInfo, object>> initial;

    static void ReloadScripts()
    {
        // The first call comes at the first start, so the values read then are the initial ones
        // and are only recorded.
        if (initial == null)
        {
            initial = new List<Tuple<FieldInfo, object>>();
            foreach (var type in typeof(HUD).Assembly.GetTypes())
            {
                // Open generic types have no static values to read, and compiler-generated types
                // hold things like lambda caches, not script state.
                if (type.IsGenericTypeDefinition || type.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
                // Static initialisers must run before their fields are read.
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) initial.Add(Tuple.Create(f, f.GetValue(null)));
            }
            return;
        }
        foreach (var (f, value) in initial)
        {
            // Unity objects go back to null and lists and events to new empty ones. Any other
            // value gets back its first object, so a changed dictionary keeps its changes.
            var fresh = value is UnityEngine.Object ? null
                : (value is System.Collections.IList || value is UnityEngine.Events.UnityEventBase) && value.GetType().GetConstructor(System.Type.EmptyTypes) != null
                ? Activator.CreateInstance(value.GetType()) : value;
            f.SetValue(null, fresh);
        }
    }

    public static void Settle() { Program.Settle(); }

    public static GameObject Find(string name)
    {
        var go = Host.Find(name);
        // The message lists the whole screen so a failed lookup shows what was active instead.
        if (go == null) throw new InvalidOperationException("no active object: " + name + "\n" + string.Join("\n", Screen()));
        return go;
    }

    public static void Click(string name) { Host.Click(Find(name)); Settle(); }

    public static void Type(string name, string text) { Program.Type(Find(name), text); Settle(); }

    public static void Drag(string name, float dx, float dy) { Host.Drag(Find(name), new Vector2(dx, dy)); Settle(); }
    public static void Key(KeyCode key) { Host.PressKey(key); Settle(); }
    public static void Wait(float seconds) { Host.Wait(seconds); Settle(); }
    public static List<string> Screen() { return Host.Screen(); }

    // The first screen line (path: shows) containing every given part, or null.
    public static string Line(params string[] parts) { return Screen().FirstOrDefault(l => parts.All(l.Contains)); }

    // What the object at the end of the path shows ("" when it shows nothing or isn't active).
    public static string Shows(string pathEnd)
    {
        var line = Screen().FirstOrDefault(l => l.StartsWith(pathEnd + ": ") || l.Contains("/" + pathEnd + ": "));
        // The value starts after the first ": " that follows the path end, so "HUD/ScoreText: 12"
        // gives "12".
        return line == null ? "" : line.Substring(line.IndexOf(": ", line.IndexOf(pathEnd)) + 2);
    }

    // The sprite or texture name an image shows, without its colour notes.
    public static string Picture(string pathEnd)
    {
        var shown = Shows(pathEnd);
        // " #" is cut before " tinted ", so "Flag #FFFFFF tinted #00FF00" gives "Flag".
        foreach (var cut in new[] { " #", " tinted " }) if (shown.Contains(cut)) shown = shown.Substring(0, shown.IndexOf(cut));
        return shown;
    }

    // Runs frames (at most seconds * 60 of them, whatever the time scale) until the condition holds; false when it never does.
    public static bool Until(Func<bool> done, float seconds = 10)
    {
        // The default of 10 seconds gives up to 600 steps. The condition is checked once more
        // after the last step.
        for (int i = 0; i < seconds * 60; i++) { if (done()) return true; Host.Step(); }
        return done();
    }

    public static string DataFile(string relative) { return Path.Combine(Host.DataFolder, relative); }

    // Logs in from the login dialog (its LoginButton showing).
    public static void LogIn(string userName, string password)
    {
        Click("LoginButton");
        Type("LoginUserNameInput", userName);
        Type("LoginPasswordInput", password);
        Click("SubmitLoginButton");
        Wait(1);
    }

    // What the engine prints (URLs opened, ads shown) while the action runs.
    public static string Printed(Action act)
    {
        var old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        // Console output is restored even when the action throws.
        try { act(); } finally { Console.SetOut(old); }
        return w.ToString();
    }
}
