/*
 * Keeps one multicast delegate per GameEvent. Adding a listener combines it into the stored
 * delegate and removing one takes it out. Broadcast runs only a stored plain Action, so listeners
 * of type Action<T> are never called by it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Static listeners per event. Broadcast calls the listeners registered at that moment.
/// </summary>
public static class Messager
{
    private static Dictionary<GameEvent, Delegate> listeners = new Dictionary<GameEvent, Delegate>();

    public static void AddListener(GameEvent gameEvent, Action listener)
    {
        add(gameEvent, listener);
    }

    public static void AddListener<T>(GameEvent gameEvent, Action<T> listener)
    {
        add(gameEvent, listener);
    }

    public static void RemoveListener(GameEvent gameEvent, Action listener)
    {
        remove(gameEvent, listener);
    }

    public static void RemoveListener<T>(GameEvent gameEvent, Action<T> listener)
    {
        remove(gameEvent, listener);
    }

    public static void Broadcast(GameEvent gameEvent)
    {
        Delegate listener;
        // If the stored delegate is an Action<T>, or is null after every listener was removed, the
        // cast gives null and nothing runs.
        if (listeners.TryGetValue(gameEvent, out listener))
        {
            (listener as Action)?.Invoke();
        }
    }

    private static void add(GameEvent gameEvent, Delegate listener)
    {
        Delegate current;
        listeners.TryGetValue(gameEvent, out current);
        // Combining with a missing (null) entry just stores the listener itself. Delegate.Combine
        // throws ArgumentException if the stored delegate's type differs, so one event cannot hold
        // both Action and Action<T> listeners.
        listeners[gameEvent] = Delegate.Combine(current, listener);
    }

    private static void remove(GameEvent gameEvent, Delegate listener)
    {
        Delegate current;
        if (listeners.TryGetValue(gameEvent, out current))
        {
            // Removing the last listener stores null under the key rather than deleting the key.
            listeners[gameEvent] = Delegate.Remove(current, listener);
        }
    }
}
