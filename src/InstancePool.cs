using System;
using System.Collections.Generic;

public static class InstancePool
{
    private static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

    // The one instance of T, made on the first request.
    public static T Get<T>() where T : new()
    {
        object instance;
        if (!instances.TryGetValue(typeof(T), out instance))
        {
            instances[typeof(T)] = instance = new T();
        }
        return (T)instance;
    }
}
