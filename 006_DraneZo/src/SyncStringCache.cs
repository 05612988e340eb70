/*
 * Stores string pairs in a dictionary guarded by one lock, so every read and write is serialized.
 * Missing keys read as null, and Store overwrites an existing value.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class SyncStringCache : IKeyValueStore
{
    private Dictionary<string, string> entries = new Dictionary<string, string>();

    private readonly object syncRoot = new object();

    public SyncStringCache() : base()
    {
    }

    /// <summary>
    /// Returns the entry count, so the value changes when entries are added or removed but not when
    /// a value is overwritten.
    /// </summary>
    public long GetVersion()
    {
        lock (syncRoot)
        {
            return entries.Count;
        }
    }

    public string GetNameAt(long index)
    {
        lock (syncRoot)
        {
            // Copies the keys on every call, and the index follows the dictionary's enumeration
            // order; an out-of-range index gives null.
            string[] keys = entries.Keys.ToArray();
            if (keys.Length == 0 || index < 0 || index >= keys.Length)
            {
                return null;
            }
            return keys[index];
        }
    }

    public string Lookup(string key)
    {
        lock (syncRoot)
        {
            if (entries.ContainsKey(key))
            {
                return entries[key];
            }
            return null;
        }
    }

    public void Store(string key, string value)
    {
        lock (syncRoot)
        {
            if (entries.ContainsKey(key))
            {
                entries[key] = value;
            }
            else
            {
                entries.Add(key, value);
            }
        }
    }

    public void Remove(string key)
    {
        lock (syncRoot)
        {
            // Removing an absent key does nothing.
            if (entries.ContainsKey(key))
            {
                entries.Remove(key);
            }
        }
    }

    public void Clear()
    {
        lock (syncRoot)
        {
            entries.Clear();
        }
    }
}
