/*
 * Listeners are kept as one multicast delegate per key in the shared eventTable: Add chains each
 * new handler onto that key's delegate. A Broadcast first prunes that chain with Live, then casts
 * it to the exact callback type. All handlers under one key must share one delegate type, because
 * Delegate.Combine throws when the types differ.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Messages between parts that do not know each other: listeners by key, called on Broadcast.
/// A listener whose object was destroyed with its scene is dropped, not called.
/// </summary>
public static class Messenger
{
    private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback handler)
    {
        Add(eventType, handler);
    }

    public static void AddListener<T>(string eventType, Callback<T> handler)
    {
        Add(eventType, handler);
    }

    public static void Broadcast(string eventType)
    {
        Callback callback = Live(eventType) as Callback;
        if (callback != null)
        {
            callback();
        }
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        Callback<T> callback = Live(eventType) as Callback<T>;
        if (callback != null)
        {
            callback(arg1);
        }
    }

    private static Delegate Live(string eventType)
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d) || d == null)
        {
            return null;
        }
        foreach (Delegate listener in d.GetInvocationList())
        {
            UnityEngine.Object owner = listener.Target as UnityEngine.Object;
            // A listener whose Target is a UnityEngine.Object passes the reference test, but the
            // Unity equality operator reports a destroyed object as null. That listener is
            // removed; static methods and plain C# targets are kept.
            if (!ReferenceEquals(owner, null) && owner == null)
            {
                d = Delegate.Remove(d, listener);
            }
        }
        // The pruned chain is written back, so the removal lasts; if every listener was dropped,
        // null is stored and later lookups return early.
        eventTable[eventType] = d;
        return d;
    }

    private static void Add(string eventType, Delegate handler)
    {
        Delegate d;
        eventTable.TryGetValue(eventType, out d);
        eventTable[eventType] = Delegate.Combine(d, handler);
    }
}
