/*
 * Invokes an action with a value, doing nothing when the action is null.
 */
using System;

public static class ActionExtensions
{
    public static void CallCallback<T>(this Action<T> callback, T value)
    {
        if (callback != null) callback(value);
    }
}
