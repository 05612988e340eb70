/// <summary>
/// Guards a Dictionary with a ReaderWriterLockSlim. The base LockedCollection keeps the dictionary
/// as dlat and the lock as dlau. Lookups here take the read lock and changes take the write lock,
/// and each is released in finally even when the dictionary throws.
/// </summary>
internal sealed class SynchronizedDictionary<TKey, TValue> : LockedCollection<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.IEnumerable
{
    protected System.Collections.Generic.Dictionary<TKey, TValue> dictionary;

    /// <summary>
    /// The lock allows recursion, so a thread that already holds it can take it again. dictionary
    /// is the base's dlat object, cast once here.
    /// </summary>
    public SynchronizedDictionary() : base(new System.Collections.Generic.Dictionary<TKey, TValue>(), new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.SupportsRecursion)) { dictionary = (System.Collections.Generic.Dictionary<TKey, TValue>)dlat; }

    public SynchronizedDictionary(int capacity) : base(new System.Collections.Generic.Dictionary<TKey, TValue>(capacity), new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.SupportsRecursion)) { dictionary = (System.Collections.Generic.Dictionary<TKey, TValue>)dlat; }

    /// <summary>
    /// The cast succeeds only when dlat holds a Dictionary&lt;TKey, TValue&gt;; otherwise
    /// construction throws InvalidCastException.
    /// </summary>
    public SynchronizedDictionary(ResourceMap<TKey, TValue> map) : base(map, new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.SupportsRecursion)) { dictionary = (System.Collections.Generic.Dictionary<TKey, TValue>)dlat; }

    public TValue this[TKey key] {
        // A missing key returns default(TValue), such as null or 0, instead of throwing. Use
        // TryGet to tell a missing key apart from a stored default.
        get {
            dlau.EnterReadLock();
            try
            {
                TValue value;
                dictionary.TryGetValue(key, out value);
                return value;
            }
            finally
            {
                dlau.ExitReadLock();
            }
        }

        // Adds the key or overwrites the value already stored for it.
        set {
            dlau.EnterWriteLock();
            try
            {
                dictionary[key] = value;
            }
            finally
            {
                dlau.ExitWriteLock();
            }
        }
    }

    /// <summary>
    /// Unlike the indexer setter, a duplicate key makes Dictionary.Add throw ArgumentException.
    /// </summary>
    public void Add(TKey key, TValue value) {
        dlau.EnterWriteLock();
        try
        {
            dictionary.Add(key, value);
        }
        finally
        {
            dlau.ExitWriteLock();
        }
    }

    public bool HasKey(TKey key) {
        dlau.EnterReadLock();
        try
        {
            return dictionary.ContainsKey(key);
        }
        finally
        {
            dlau.ExitReadLock();
        }
    }

    /// <summary>
    /// Scans every value, so the cost grows with the count.
    /// </summary>
    public bool HasValue(TValue value) {
        dlau.EnterReadLock();
        try
        {
            return dictionary.ContainsValue(value);
        }
        finally
        {
            dlau.ExitReadLock();
        }
    }

    public bool RemoveKey(TKey key) {
        dlau.EnterWriteLock();
        try
        {
            return dictionary.Remove(key);
        }
        finally
        {
            dlau.ExitWriteLock();
        }
    }

    /// <summary>
    /// Both views wrap the live Keys or Values collection with this dictionary's lock, so they show
    /// later changes rather than a snapshot.
    /// </summary>
    public System.Collections.Generic.ICollection<TKey> GetKeys() {
        return new LockedCollection<TKey>(dictionary.Keys, dlau); }

    public System.Collections.Generic.ICollection<TValue> GetValues() {
        return new LockedCollection<TValue>(dictionary.Values, dlau); }

    public bool TryGet(TKey key, out TValue value) {
        dlau.EnterReadLock();
        try
        {
            return dictionary.TryGetValue(key, out value);
        }
        finally
        {
            dlau.ExitReadLock();
        }
    }
}
