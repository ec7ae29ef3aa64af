// Replacement of the outside Messenger helper that the game's scripts call: events by name, written
// here from its callers.
using System;
using System.Collections.Generic;

/// <summary>
/// A broadcast calls the handlers added under its name; one with no listener is no error.
/// </summary>
public static class Messenger
{
    #region Member Variables

    private static readonly Dictionary<string, Delegate> s_Handlers = new Dictionary<string, Delegate>();

    #endregion

    #region Public Methods

    public static void AddListener(string i_EventName, Action i_Handler)
    {
        s_Handlers[i_EventName] = Delegate.Combine(GetHandlers(i_EventName), i_Handler);
    }

    public static void AddListener<T>(string i_EventName, Action<T> i_Handler)
    {
        s_Handlers[i_EventName] = Delegate.Combine(GetHandlers(i_EventName), i_Handler);
    }

    public static void RemoveListener<T>(string i_EventName, Action<T> i_Handler)
    {
        s_Handlers[i_EventName] = Delegate.Remove(GetHandlers(i_EventName), i_Handler);
    }

    public static void Broadcast(string i_EventName)
    {
        Action handlers = GetHandlers(i_EventName) as Action;
        if (handlers != null)
        {
            handlers();
        }
    }

    public static void Broadcast<T>(string i_EventName, T i_Argument)
    {
        Action<T> handlers = GetHandlers(i_EventName) as Action<T>;
        if (handlers != null)
        {
            handlers(i_Argument);
        }
    }

    #endregion

    #region Private Methods

    private static Delegate GetHandlers(string i_EventName)
    {
        Delegate handlers;
        s_Handlers.TryGetValue(i_EventName, out handlers);
        return handlers;
    }

    #endregion
}
