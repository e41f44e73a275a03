/*
 * Dispatches game events by name: each EventName maps to one multicast delegate of its listeners,
 * and sending builds an EventMsg and calls them in the order they were added.
 */
using System;
using System.Collections.Generic;
using static Common.Constant;

namespace Common.EventManager
{
    public class EventMsg
    {
        public EventName Name;
        public object Data;
    }

    /// <summary>
    /// Synchronous event bus keyed by EventName: SendMessage calls every listener before it returns.
    /// </summary>
    public static class EventManager
    {
        private static readonly Dictionary<EventName, Action<EventMsg>> listeners = new Dictionary<EventName, Action<EventMsg>>();

        public static void AddListener(EventName name, Action<EventMsg> listener)
        {
            listeners.TryGetValue(name, out var current);
            // With no entry yet, current is null, and null + listener is just listener.
            listeners[name] = current + listener;
        }

        public static void RemoveListener(EventName name, Action<EventMsg> listener)
        {
            if (listeners.TryGetValue(name, out var current))
                listeners[name] = current - listener;
        }

        public static void SendMessage(EventName name, object data = null)
        {
            // Removing the last listener leaves a null entry, hence the null check.
            if (listeners.TryGetValue(name, out var current))
                current?.Invoke(new EventMsg { Name = name, Data = data });
        }
    }
}
