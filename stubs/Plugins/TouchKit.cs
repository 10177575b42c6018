// Stand-in for the TouchKit gesture plug-in: pan recognisers fed by the host's drags.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TouchKit
{
    static readonly List<TKPanRecognizer> recognizers = new List<TKPanRecognizer>();
    static bool hooked;

    public static void addGestureRecognizer(TKPanRecognizer recognizer)
    {
        if (!hooked)
        {
            hooked = true;
            Host.Panned += (delta, ended) => { foreach (var r in recognizers.ToArray()) r.Pan(delta, ended); };
            Host.Resetting += removeAllGestureRecognizers;
        }
        recognizers.Add(recognizer);
    }

    public static void removeAllGestureRecognizers() { recognizers.Clear(); }
}

public class TKPanRecognizer
{
    public event Action<TKPanRecognizer> gestureRecognizedEvent;
    public event Action<TKPanRecognizer> gestureCompleteEvent;
    public Vector2 deltaTranslation;
    readonly float minimumDistance;
    Vector2 travelled;
    bool recognized;

    public TKPanRecognizer(float minimumDistance = 0.5f) { this.minimumDistance = minimumDistance; }

    internal void Pan(Vector2 delta, bool ended)
    {
        if (ended)
        {
            if (recognized) gestureCompleteEvent?.Invoke(this);
            recognized = false;
            travelled = Vector2.zero;
            deltaTranslation = Vector2.zero;
            return;
        }
        travelled += delta;
        if (!recognized && travelled.magnitude < minimumDistance) return;
        recognized = true;
        deltaTranslation = delta;
        gestureRecognizedEvent?.Invoke(this);
    }
}
