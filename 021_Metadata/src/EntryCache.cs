/*
 * Hands out one CacheEntry per CacheKey, creating it on first request and returning that same
 * instance afterwards; every dictionary access runs under one lock.
 */
using System;
using System.Collections.Generic;

internal sealed class EntryCache
{
    private Dictionary<CacheKey, CacheEntry> entries;

    private object syncRoot = new object();

    public EntryCache()
    {
    }

    internal CacheEntry GetEntry(CacheKey key)
    {
        if (key == null)
        {
            throw new System.ArgumentNullException();
        }
        lock (syncRoot)
        {
            // The map is built lazily inside the lock, so two threads making the first call at
            // once cannot create two maps.
            if (entries == null)
            {
                entries = new Dictionary<CacheKey, CacheEntry>();
            }
            CacheEntry entry;
            // Keys are matched by CacheKey's Equals and GetHashCode, so equal keys share one
            // entry.
            if (!entries.TryGetValue(key, out entry))
            {
                entry = new CacheEntry(key);
                entries[key] = entry;
            }
            return entry;
        }
    }
}
