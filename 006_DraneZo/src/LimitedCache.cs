/*
 * Caches fonts by string key and tells the base cache it is full once it reaches a configurable
 * entry count, which defaults to 50.
 */
using System.Collections.Concurrent;

internal sealed class LimitedCache : ResourceRegistry.BoundedCache<string, OpenTypeFont>
{
    private int cacheSize = 50;

    public LimitedCache()
        : base()
    {
    }

    public int GetMaxEntries() { return cacheSize; }

    public void SetMaxEntries(int value) { cacheSize = value; }

    protected override bool IsFull(SynchronizedDictionary<string, OpenTypeFont> dictionary)
    {
        int count = dictionary.Count;
        // The check uses >=, so with the default size the cache reports full at exactly 50
        // entries.
        return count >= cacheSize;
    }
}
