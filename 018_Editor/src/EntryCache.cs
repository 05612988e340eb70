/*
 * Hands out one ResourceCache per distinct RenderSettings key, creating it on the first request
 * and reusing it afterwards. All access runs under a private lock, and the dictionary is created
 * lazily on the first call.
 */
using System;
using System.Collections.Generic;

internal sealed class EntryCache
{
    private readonly object syncRoot = new object();

    private Dictionary<RenderSettings, ResourceCache> entries;

    public EntryCache()
    {
    }

    internal ResourceCache GetOrAdd(RenderSettings settings)
    {
        // Null settings throw before the lock is taken.
        if (settings == null)
        {
            throw new ArgumentNullException();
        }
        lock (syncRoot)
        {
            if (entries == null)
            {
                entries = new Dictionary<RenderSettings, ResourceCache>();
            }
            ResourceCache value;
            if (!entries.TryGetValue(settings, out value))
            {
                value = new ResourceCache(settings);
                entries[settings] = value;
            }
            return value;
        }
    }
}
