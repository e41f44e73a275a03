// Stand-in for JEngine's Loom (JEngine.Core): actions queued from any thread run on the main thread, in the
// Update of a hidden "Loom" object, in the order they were queued.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JEngine.Core
{
    public class Loom : MonoBehaviour
    {
        static Loom current;
        static readonly List<(Action<object> action, object param)> queued = new List<(Action<object>, object)>();

        /// <summary>Creates the hidden object that runs the queue (once; again after it was destroyed).</summary>
        public static void Initialize()
        {
            if (current) return;
            var go = new GameObject("Loom");
            DontDestroyOnLoad(go);
            current = go.AddComponent<Loom>();
        }

        public static void QueueOnMainThread(Action<object> action, object param)
        {
            lock (queued) queued.Add((action, param));
        }

        void Update()
        {
            List<(Action<object> action, object param)> now;
            lock (queued)
            {
                now = new List<(Action<object>, object)>(queued);
                queued.Clear();
            }
            foreach (var (action, param) in now) Host.Guard(() => action(param));
        }
    }
}
