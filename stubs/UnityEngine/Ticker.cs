// Part of the Unity stand-in: the engine's own per-frame work for components that are not MonoBehaviours
// (particle systems, animators, skeleton animations). Each registers a step that runs once a frame on Host.Tick.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Ticker
    {
        static readonly List<(Component c, Action<float> step)> items = new List<(Component, Action<float>)>();
        static Ticker() => Host.Tick += Run;

        internal static void Add(Component c, Action<float> step) => items.Add((c, step));

        static void Run()
        {
            items.RemoveAll(i => i.c.destroyed);
            foreach (var (c, step) in items.ToArray())
                if (c.gameObject != null && c.gameObject.live && !c.destroyed) Host.Guard(() => step(Time.deltaTime));
        }
    }
}
