/// <summary>
/// Lookups scan the list, and keys match when their ToUpper forms are equal.
/// </summary>
internal sealed class CaseInsensitiveCollection : global::System.Collections.ICollection, global::System.Collections.IEnumerable {
    private sealed class Entry {
    private ValueHolder entryValue;

    private readonly string entryKey;

    private int cachedHashCode = -1;

    /// <summary>
    /// The value is assigned before the key, but neither setter depends on the other, so the order
    /// has no effect.
    /// </summary>
    public Entry(string key, ValueHolder value)
    {
        SetValue(value);
        entryKey = key;
    }

    public string GetKey()
    {
        return entryKey;
    }

    public ValueHolder GetValue()
    {
        return entryValue;
    }

    public void SetValue(ValueHolder value)
    {
        entryValue = value;
    }

    /// <summary>
    /// Compares upper-cased keys, using the cached hash as a quick reject before the string
    /// comparison; e.g. "abc" matches an entry stored as "ABC". ToUpper uses the current culture,
    /// so which keys match can vary by culture. A null key throws from ToUpper.
    /// </summary>
    public bool MatchesKey(string key)
    {
        string upperKey = key.ToUpper();
        return GetHashCode() == upperKey.GetHashCode() && GetKey().ToUpper() == upperKey;
    }

    public override bool Equals(object obj)
    {
        Entry other = obj as Entry;
        if (other == null)
        {
            return false;
        }

        if ((object)this == other)
        {
            return true;
        }

        // Two entries are equal when their upper-cased keys match, whatever their values.
        // List.Remove relies on this equality in Remove.
        return GetHashCode() == other.GetHashCode() && GetKey().ToUpper() == other.GetKey().ToUpper();
    }

    public override int GetHashCode()
    {
        // A value of -1 means no hash has been computed yet. A key whose real upper-case hash is
        // -1 is simply rehashed on each call. The key is readonly, so the cached value never goes
        // stale.
        if (cachedHashCode == -1)
        {
            cachedHashCode = GetKey().ToUpper().GetHashCode();
        }

        return cachedHashCode;
    }
}

    /// <summary>
    /// Entries keep insertion order. Every lookup is a linear scan, so each lookup costs time in
    /// proportion to the number of entries.
    /// </summary>
    private global::System.Collections.Generic.List<Entry> entries = new global::System.Collections.Generic.List<Entry>();

    public CaseInsensitiveCollection()
    {
    }

    public void Add(string key, ValueHolder value)
    {
        // Appends without checking for an existing match, so duplicate keys can coexist. Find, and
        // therefore the indexer and Remove, only ever see the earliest of the duplicates.
        Add(new Entry(key, value));
    }

    public void Remove(string key)
    {
        // Removes only the first matching entry. A key with no match is ignored rather than
        // treated as an error.
        Entry entry = Find(key);
        if (entry != null)
        {
            entries.Remove(entry);
        }
    }

    public bool ContainsKey(string key)
    {
        return Find(key) != null;
    }

    private void Add(Entry entry)
    {
        entries.Add(entry);
    }

    private void Set(string key, ValueHolder value)
    {
        // Upsert: an existing matching entry keeps its original key spelling and only its value is
        // replaced. Otherwise a new entry is appended.
        Entry entry = Find(key);
        if (entry == null)
        {
            Add(key, value);
        }
        else
        {
            entry.SetValue(value);
        }
    }

    private Entry Find(string key)
    {
        global::System.Collections.Generic.List<Entry>.Enumerator enumerator = entries.GetEnumerator();
        while (enumerator.MoveNext())
        {
            Entry current = enumerator.Current;
            // The first entry in insertion order wins, and the scan stops there.
            if (current.MatchesKey(key))
            {
                return current;
            }
        }

        return null;
    }

    [global::System.Runtime.CompilerServices.IndexerName("Item")]
    internal ValueHolder this[string key] {
        get {
            // Find returns null for a missing key, so reading an absent key throws
            // NullReferenceException instead of returning a default.
            return Find(key).GetValue();
        }
        set {
            Set(key, value);
        }
    }

    global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
    {
        // Enumeration and CopyTo expose the private Entry objects, not the keys or values.
        global::System.Collections.IEnumerator result = entries.GetEnumerator();
        return result;
    }

    void global::System.Collections.ICollection.CopyTo(global::System.Array array, int index)
    {
        ((global::System.Collections.ICollection)entries).CopyTo(array, index);
    }

    public int Count {
        get {
            int count = entries.Count;
            return count;
        }
    }

    object global::System.Collections.ICollection.SyncRoot {
        get {
            object syncRoot = ((global::System.Collections.ICollection)entries).SyncRoot;
            return syncRoot;
        }
    }

    bool global::System.Collections.ICollection.IsSynchronized {
        get {
            bool isSynchronized = ((global::System.Collections.ICollection)entries).IsSynchronized;
            return isSynchronized;
        }
    }
}
