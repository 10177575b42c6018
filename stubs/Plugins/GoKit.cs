// Stand-in for the GoKit tween plug-in: Go, GoTween, GoTweenConfig, GoTweenFlow, GoTweenChain, eases and loops.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum GoEaseType { Linear, CubicIn, CubicOut, ExpoOut, BackIn, BackOut, BackInOut, BounceOut, Punch }

public enum GoLoopType { RestartFromBeginning, PingPong }

public static class Go
{
    public static GoEaseType defaultEaseType = GoEaseType.Linear;
    static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

    public static void addTween(AbstractGoTween tween)
    {
        PluginClock.Ensure();
        if (!tweens.Contains(tween)) tweens.Add(tween);
    }

    public static void removeTween(AbstractGoTween tween) { tweens.Remove(tween); }

    public static void killAllTweensWithTarget(object target) { tweens.RemoveAll(t => t.HasTarget(target)); }

    internal static void Clear() { tweens.Clear(); defaultEaseType = GoEaseType.Linear; }

    internal static void Tick(float dt)
    {
        foreach (var t in tweens.ToArray())
        {
            if (!tweens.Contains(t) || t.finished) continue;
            if (!t.Alive) { tweens.Remove(t); continue; }
            if (!t.SetTime(t.elapsed + dt)) continue;
            t.finished = true;
            if (t.autoRemoveOnComplete) tweens.Remove(t);
            t.Complete();
        }
    }

    internal static float Ease(GoEaseType type, float t)
    {
        const float s = 1.70158f, s2 = s * 1.525f;
        switch (type)
        {
            case GoEaseType.CubicIn: return t * t * t;
            case GoEaseType.CubicOut: t -= 1; return t * t * t + 1;
            case GoEaseType.ExpoOut: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
            case GoEaseType.BackIn: return t * t * ((s + 1) * t - s);
            case GoEaseType.BackOut: t -= 1; return t * t * ((s + 1) * t + s) + 1;
            case GoEaseType.BackInOut:
                t *= 2;
                if (t < 1) return 0.5f * t * t * ((s2 + 1) * t - s2);
                t -= 2; return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
            case GoEaseType.BounceOut:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
            case GoEaseType.Punch: return t <= 0 || t >= 1 ? 0 : (float)(Math.Pow(2, -10 * t) * Math.Sin(t * 2 * Math.PI / 0.3));
            default: return t;
        }
    }
}

public abstract class AbstractGoTween
{
    public bool autoRemoveOnComplete = true;
    internal float elapsed;
    internal bool finished;
    Action<AbstractGoTween> onCompleteHandler;

    public void setOnCompleteHandler(Action<AbstractGoTween> onComplete) { onCompleteHandler = onComplete; }

    internal abstract float Duration { get; } // negative: endless
    internal abstract void Goto(float time);
    internal abstract bool HasTarget(object target);
    internal abstract bool Alive { get; }

    internal bool SetTime(float time)
    {
        elapsed = time;
        Goto(time);
        return Duration >= 0 && time >= Duration;
    }

    internal virtual void Complete() { onCompleteHandler?.Invoke(this); }
}

public class GoTween : AbstractGoTween
{
    readonly object target;
    readonly float duration;
    readonly GoTweenConfig config;
    bool started;

    public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
    {
        this.target = target;
        this.duration = duration;
        this.config = config;
        setOnCompleteHandler(onComplete ?? config.onCompleteHandler);
    }

    /// <summary>
    /// This stub ignores skipDelay because its tweens have no delay, whereas in GoKit a false
    /// skipDelay makes the restarted tween wait out its delay again.
    /// </summary>
    public void restart(bool skipDelay = true)
    {
        elapsed = 0;
        finished = false;
        if (started) Goto(0);
    }

    internal override float Duration => config.iterations < 0 ? -1 : duration * config.iterations;
    internal override bool HasTarget(object t) => Equals(target, t);
    internal override bool Alive => !(target is UnityEngine.Object o) || o != null;

    internal override void Goto(float time)
    {
        if (!started)
        {
            started = true;
            foreach (var p in config.properties) p.Prepare(target);
        }
        float local = 1;
        if (duration > 0)
        {
            int lap = (int)(time / duration);
            float into = time - lap * duration;
            if (config.iterations >= 0 && lap >= config.iterations) { lap = config.iterations - 1; into = duration; }
            local = into / duration;
            if (config.loopType == GoLoopType.PingPong && lap % 2 == 1) local = 1 - local;
        }
        float e = Go.Ease(config.easeType, local);
        foreach (var p in config.properties) p.Apply(target, e);
    }
}

public class GoTweenConfig
{
    internal readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();
    internal GoEaseType easeType = Go.defaultEaseType;
    internal int iterations = 1;
    internal GoLoopType loopType;
    internal Action<AbstractGoTween> onCompleteHandler;

    static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

    // local properties only: isWorldSpaceProperty is accepted as the callers pass it
    public GoTweenConfig scale(float endValue, bool isRelative = false, bool isWorldSpaceProperty = false)
    {
        properties.Add(new GoTweenProperty<Vector3>(o => ((Transform)o).localScale, (o, v) => ((Transform)o).localScale = v,
            Lerp, (a, b) => a + b, new Vector3(endValue, endValue, endValue), isRelative));
        return this;
    }

    public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(new GoTweenProperty<Vector3>(o => ((Transform)o).localPosition, (o, v) => ((Transform)o).localPosition = v,
            Lerp, (a, b) => a + b, endValue, isRelative));
        return this;
    }

    public GoTweenConfig localRotation(Quaternion endValue, bool isRelative = false)
    {
        properties.Add(new GoTweenProperty<Quaternion>(o => ((Transform)o).localRotation, (o, v) => ((Transform)o).localRotation = v,
            Nlerp, (a, b) => a * b, endValue, isRelative));
        return this;
    }

    public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false, bool isWorldSpaceProperty = false)
    {
        properties.Add(Named<Color>(propertyName, (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t),
            (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a), endValue, isRelative));
        return this;
    }

    public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
    {
        properties.Add(Named<float>(propertyName, (a, b, t) => a + (b - a) * t, (a, b) => a + b, endValue, isRelative));
        return this;
    }

    public GoTweenConfig setEaseType(GoEaseType easeType) { this.easeType = easeType; return this; }

    public GoTweenConfig setIterations(int iterations, GoLoopType loopType = GoLoopType.RestartFromBeginning)
    {
        this.iterations = iterations;
        this.loopType = loopType;
        return this;
    }

    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete) { onCompleteHandler = onComplete; return this; }

    static Quaternion Nlerp(Quaternion a, Quaternion b, float t)
    {
        if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
        float x = a.x + (b.x - a.x) * t, y = a.y + (b.y - a.y) * t, z = a.z + (b.z - a.z) * t, w = a.w + (b.w - a.w) * t;
        float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
        return n > 0 ? new Quaternion(x / n, y / n, z / n, w / n) : b;
    }

    static GoTweenProperty<T> Named<T>(string name, Func<T, T, float, T> lerp, Func<T, T, T> add, T end, bool relative)
    {
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        return new GoTweenProperty<T>(
            o => o.GetType().GetProperty(name, flags) is PropertyInfo p ? (T)p.GetValue(o) : (T)o.GetType().GetField(name, flags).GetValue(o),
            (o, v) => { if (o.GetType().GetProperty(name, flags) is PropertyInfo p) p.SetValue(o, v); else o.GetType().GetField(name, flags).SetValue(o, v); },
            lerp, add, end, relative);
    }
}

internal abstract class GoTweenProperty
{
    internal abstract void Prepare(object target);
    internal abstract void Apply(object target, float eased);
}

internal sealed class GoTweenProperty<T> : GoTweenProperty
{
    readonly Func<object, T> get;
    readonly Action<object, T> set;
    readonly Func<T, T, float, T> lerp;
    readonly Func<T, T, T> add;
    readonly T end;
    readonly bool relative;
    T from, to;

    internal GoTweenProperty(Func<object, T> get, Action<object, T> set, Func<T, T, float, T> lerp, Func<T, T, T> add, T end, bool relative)
    {
        this.get = get; this.set = set; this.lerp = lerp; this.add = add; this.end = end; this.relative = relative;
    }

    internal override void Prepare(object target)
    {
        from = get(target);
        to = relative ? add(from, end) : end;
    }

    internal override void Apply(object target, float eased) { set(target, lerp(from, to, eased)); }
}

public class GoTweenFlow : AbstractGoTween
{
    readonly List<KeyValuePair<float, AbstractGoTween>> items = new List<KeyValuePair<float, AbstractGoTween>>();

    public GoTweenFlow insert(float startTime, AbstractGoTween tween)
    {
        items.Add(new KeyValuePair<float, AbstractGoTween>(startTime, tween));
        return this;
    }

    public void play() { Go.addTween(this); }

    internal override float Duration
    {
        get
        {
            float d = 0;
            foreach (var i in items)
            {
                if (i.Value.Duration < 0) return -1;
                d = Math.Max(d, i.Key + i.Value.Duration);
            }
            return d;
        }
    }

    internal override bool HasTarget(object target) => items.Exists(i => i.Value.HasTarget(target));
    internal override bool Alive => items.TrueForAll(i => i.Value.Alive);

    internal override void Goto(float time)
    {
        foreach (var i in items)
        {
            if (i.Value.finished || time < i.Key) continue;
            if (!i.Value.SetTime(time - i.Key)) continue;
            i.Value.finished = true;
            i.Value.Complete();
        }
    }
}

/// <summary>
/// This stub's chain adds nothing to the flow, so its items start at the times passed to insert,
/// unlike GoKit, whose chain appends tweens and plays them one after another.
/// </summary>
public class GoTweenChain : GoTweenFlow
{
}

public static class GoKitTweenExtensions
{
    public static GoTween scaleTo(this Transform self, float duration, float endValue, bool isRelative = false)
    {
        var tween = new GoTween(self, duration, new GoTweenConfig().scale(endValue, isRelative));
        Go.addTween(tween);
        return tween;
    }
}
