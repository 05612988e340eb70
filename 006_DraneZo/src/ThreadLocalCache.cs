using System;
using System.Collections.Generic;

/// <summary>
/// Cache with storage per thread
/// </summary>
internal sealed class ThreadLocalCache<TKey, TValue> : LookupCache<TKey, TValue>
{
    /// <summary>
    /// Storage of the current thread
    /// </summary>
    [ThreadStatic]
    private static Dictionary<TKey, TValue> storage;

    protected override Dictionary<TKey, TValue> GetStorage()
    {
        // Created on first use on each thread, because a thread-static initializer would run only
        // on the first thread.
        if (storage == null)
        {
            storage = new Dictionary<TKey, TValue>();
        }
        return storage;
    }
}
