// The host's part: registers the scenes, loads the start scene, runs the frame loop, reads typed commands and prints the screen.
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

static class Program
{
    /// <summary>
    /// The file dialog and the command loop share this reader. A file-dialog answer therefore uses
    /// up the next line the player types or pipes in.
    /// </summary>
    static TextReader input = Console.In;

    static int Main(string[] args)
    {
        Host.WebHandler = GameSparks.Server.GameSparksServer.HandleRest;
        // Prints the title and takes the next input line, trimmed, as the chosen path. A blank
        // line gives null, as cancelling would.
        Host.FileDialog = title =>
        {
            Console.WriteLine("file dialog: " + title);
            var path = input.ReadLine();
            return string.IsNullOrWhiteSpace(path) ? null : path.Trim();
        };
        Application.logMessageReceived += (message, stack, type) => { if (type == LogType.Exception) Console.Error.WriteLine(stack); };
        MainScene.Register();
        GameScenes.Register();
        LauncherScene.Register();
        Host.LoadScene(args.Length > 0 ? args[0] : "Main");
        Settle();
        string line;
        // The loop ends when the game requests quit, when input ends (ReadLine gives null), or on
        // a line that is just "quit".
        while (!Host.QuitRequested && (line = ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            try { Run(line.Trim()); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            if (!Host.QuitRequested) Settle();
        }
        // The end of input closes the game, as a player closing the app does.
        if (!Host.QuitRequested) Application.Quit();
        return 0;
    }

    /// <summary>
    /// Runs two frames after the start scene loads and after each command, before the next line is
    /// read.
    /// </summary>
    internal static void Settle()
    {
        Host.Step();
        Host.Step();
    }

    // On a terminal the game keeps running while the player types; piped input runs frames only for its commands.
    static string ReadLine()
    {
        if (Console.IsInputRedirected) return input.ReadLine();
        var read = Task.Run(() => input.ReadLine());
        while (!read.Wait(1000 / Math.Max(Application.targetFrameRate, 1)) && !Host.QuitRequested) Host.Step();
        return Host.QuitRequested ? null : read.Result;
    }

    static void Run(string line)
    {
        if (line.Length == 0 || line.StartsWith("#")) return;
        var parts = line.Split(' ', 2);
        var rest = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "click":
                With(rest, Host.Click);
                break;
            case "type":
                // The first word names the object and everything after it is the text, spaces
                // kept. "type Name hello world" types "hello world"; with no text the field is
                // emptied.
                var sp = rest.IndexOf(' ');
                With(sp < 0 ? rest : rest.Substring(0, sp), go => Type(go, sp < 0 ? "" : rest.Substring(sp + 1)));
                break;
            case "drag":
                var d = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                With(d[0], go => Host.Drag(go, new Vector2(Num(d[1]), Num(d[2]))));
                break;
            case "key":
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                break;
            case "wait":
                // The player's own seconds: frames keep coming even while the game slows its clock (Time.timeScale).
                for (float end = Time.unscaledTime + Num(rest); Time.unscaledTime + 1e-4f < end && !Host.QuitRequested; ) Host.Step();
                break;
            case "screen":
                foreach (var s in Host.Screen()) Console.WriteLine(s);
                Console.WriteLine("--");
                break;
            default:
                Console.WriteLine("unknown command: " + parts[0]);
                break;
        }
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static void With(string name, Action<GameObject> act)
    {
        var go = Host.Find(name);
        if (go == null) Console.WriteLine("no active object: " + name);
        else act(go);
    }

    internal static void Type(GameObject go, string text)
    {
        var field = go.GetComponent<TMP_InputField>();
        if (field == null) { Console.WriteLine("not an input field: " + go.name); return; }
        field.text = text;
        // Assigning text does not raise onEndEdit, so it is invoked with the same text, as when a
        // player finishes editing.
        field.onEndEdit.Invoke(text);
    }
}
