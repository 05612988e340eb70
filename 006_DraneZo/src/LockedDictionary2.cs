using System.Collections.Generic;

/// <summary>
///     A thread-safe version of a dictionary.
/// </summary>
/// <typeparam name="T0">The type of key in the dictionary.</typeparam>
/// <typeparam name="T1">The type of value in the dictionary.</typeparam>
internal sealed class LockedDictionary2<T0, T1>
{
    /// <summary>
    /// Every access goes through syncRoot; the inner dictionary is never handed out, so the lock
    /// covers all use.
    /// </summary>
    private Dictionary<T0, T1> dictionary = new Dictionary<T0, T1>();
    private readonly object syncRoot = new object();

    /// <summary>
    ///     Initializs an instance of the dictionary.
    /// </summary>
    public LockedDictionary2()
    {
    }

    /// <summary>
    ///     Adds an key value and corresponding value to the dictionary.
    /// </summary>
    /// <param name="key">The key to add.</param>
    /// <param name="value">The value to add.</param>
    public void Add(T0 key, T1 value)
    {
        lock (syncRoot)
        {
            // Throws on a duplicate key just like Dictionary.Add; use the indexer to overwrite
            // instead.
            dictionary.Add(key, value);
        }
    }

    /// <summary>
    ///     Returns teh value for the given key if it is found.
    /// </summary>
    /// <param name="key">The key to look for.</param>
    /// <param name="value">The value to set if the key is found; otherwise, the default value for the type of value parameter.</param>
    /// <returns>True if key is found in the dictionary; otherwise, false.</returns>
    public bool TryGet(T0 key, out T1 value)
    {
        lock (syncRoot)
        {
            return dictionary.TryGetValue(key, out value);
        }
    }

    /// <summary>
    ///     Removes the value for the given key.
    /// </summary>
    /// <param name="key">The key to remove.</param>
    /// <param name="value">The value to remove if the key is found; otherwise, the default value for the type of value parameter.</param>
    public bool TryRemove(T0 key, out T1 value)
    {
        lock (syncRoot)
        {
            // The lookup and the removal sit under one lock, so the returned value is the one
            // actually removed.
            if (!dictionary.TryGetValue(key, out value))
                return false;

            dictionary.Remove(key);
            return true;
        }
    }

    /// <summary>
    ///     Gets or sets the value for the given key.
    /// </summary>
    public T1 this[T0 key]
    {
        get
        {
            lock (syncRoot)
            {
                // Throws KeyNotFoundException when the key is absent; TryGet avoids that.
                return dictionary[key];
            }
        }

        set
        {
            lock (syncRoot)
            {
                dictionary[key] = value;
            }
        }
    }

    /// <summary>
    ///     Gets the amounf of key/value pairs in the dictionary.
    /// </summary>
    public int GetCount()
    {
        // The count is only a snapshot; other threads may change it as soon as the lock is
        // released.
        lock (syncRoot)
        {
            return dictionary.Count;
        }
    }
}
