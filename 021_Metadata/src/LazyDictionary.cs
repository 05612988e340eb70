/// <summary>
/// Read-only dictionary whose values are produced on demand by stored factories. Entries enter only
/// through AddLazy, and each is wrapped in a LazyValue. Every read path, including the indexer,
/// TryGetValue, Contains, enumeration and the Values view, calls GetValue. GetValue either runs the
/// factory on each read or runs it once and keeps the result. Key-only operations such as Count,
/// ContainsKey and Keys never produce a value, and all ICollection and IDictionary mutators throw
/// NotSupportedException.
/// </summary>
internal sealed class LazyDictionary<TKey, TValue> : System.Collections.Generic.IDictionary<TKey, TValue>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.IEnumerable {
    /// <summary>
    /// Created on first access to Values and then reused. It reads through this dictionary, so it
    /// reflects entries added later.
    /// </summary>
    private LazyDictionary<TKey, TValue>.ValueCollection2 valueCollection;
    /// <summary>
    /// Maps each key to its wrapper rather than to its value; the inner Dictionary enforces key
    /// uniqueness.
    /// </summary>
    private readonly System.Collections.Generic.IDictionary<TKey, LazyDictionary<TKey, TValue>.LazyValue> items = new System.Collections.Generic.Dictionary<TKey, LazyDictionary<TKey, TValue>.LazyValue>();
    public LazyDictionary() {
    }
    public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<TKey, TValue>> GetEnumerator() {
        // Enumerating produces every value, so a full pass runs each uncached factory, and any
        // exception a factory throws surfaces here.
        foreach (System.Collections.Generic.KeyValuePair<TKey, LazyDictionary<TKey, TValue>.LazyValue> item in items) {
            yield return new System.Collections.Generic.KeyValuePair<TKey, TValue>(item.Key, item.Value.GetValue());
        }
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }
    void System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<TKey, TValue>>.Add(System.Collections.Generic.KeyValuePair<TKey, TValue> item) {
        throw new System.NotSupportedException();
    }
    void System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<TKey, TValue>>.Clear() {
        throw new System.NotSupportedException();
    }
    public bool Contains(System.Collections.Generic.KeyValuePair<TKey, TValue> item) {
        // Checking the key first means a missing key returns false without running any factory.
        if (!items.ContainsKey(item.Key)) {
            return false;
        }
        // This forces the stored value to be produced; object.Equals lets a null argument match a
        // null stored value.
        return object.Equals(items[item.Key].GetValue(), item.Value);
    }
    void System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<TKey, TValue>>.CopyTo(System.Collections.Generic.KeyValuePair<TKey, TValue>[] array, int arrayIndex) {
        throw new System.NotSupportedException();
    }
    bool System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<TKey, TValue>>.Remove(System.Collections.Generic.KeyValuePair<TKey, TValue> item) {
        throw new System.NotSupportedException();
    }
    public int Count {
        get {
            return items.Count;
        }
    }
    public bool IsReadOnly {
        get {
            // Reported as read-only because entries can be added only through the internal
            // AddLazy.
            return true;
        }
    }
    public bool ContainsKey(TKey key) {
        return items.ContainsKey(key);
    }
    void System.Collections.Generic.IDictionary<TKey, TValue>.Add(TKey key, TValue value) {
        throw new System.NotSupportedException();
    }
    bool System.Collections.Generic.IDictionary<TKey, TValue>.Remove(TKey key) {
        throw new System.NotSupportedException();
    }
    public bool TryGetValue(TKey key, out TValue value) {
        LazyDictionary<TKey, TValue>.LazyValue lazyValue;
        // A missing key yields the default value and runs no factory.
        if (!items.TryGetValue(key, out lazyValue)) {
            value = default(TValue);
            return false;
        }
        value = lazyValue.GetValue();
        return true;
    }
    TValue System.Collections.Generic.IDictionary<TKey, TValue>.this[TKey key] {
        get {
            // The explicit interface indexer forwards reads to the public indexer, and its setter
            // throws.
            return this[key];
        }
        set {
            throw new System.NotSupportedException();
        }
    }
    public TValue this[TKey key] {
        get {
            // An unknown key throws KeyNotFoundException from the inner dictionary before any
            // factory runs.
            return items[key].GetValue();
        }
    }
    public System.Collections.Generic.ICollection<TKey> Keys {
        get {
            return items.Keys;
        }
    }
    public System.Collections.Generic.ICollection<TValue> Values {
        get {
            if (valueCollection == null) {
                valueCollection = new LazyDictionary<TKey, TValue>.ValueCollection2(this);
            }
            return valueCollection;
        }
    }
    internal void AddLazy(TKey key, GalnoRas.Metadata.Common.Func<TValue> factory, bool cacheValue) {
        // The inner Add throws ArgumentException on a duplicate key, so each key can be registered
        // only once.
        items.Add(key, new LazyDictionary<TKey, TValue>.LazyValue(factory, cacheValue));
    }
    internal bool IsValueCreated(TKey key) {
        // Throws for an unknown key. For a non-caching entry this stays false, because only the
        // caching branch sets the flag.
        return items[key].IsValueCreated();
    }
    /// <summary>
    /// Holds one factory and, when caching is on, the single value that factory produced.
    /// </summary>
    private sealed class LazyValue {
        private readonly GalnoRas.Metadata.Common.Func<TValue> factory;
        private readonly bool cacheValue;
        private TValue cachedValue;
        private bool valueCreated;
        public LazyValue(GalnoRas.Metadata.Common.Func<TValue> factory, bool cacheValue) {
            this.factory = factory;
            this.cacheValue = cacheValue;
        }
        public bool IsValueCreated() {
            return valueCreated;
        }
        private void SetValueCreated(bool value) {
            valueCreated = value;
        }
        public TValue GetValue() {
            // Example: with caching, three reads run the factory once and return the same result;
            // without caching, the same three reads run it three times.
            if (cacheValue) {
                if (!IsValueCreated()) {
                    // The flag is set only after the factory returns, so if the factory throws,
                    // the next read retries.
                    cachedValue = factory.Invoke();
                    SetValueCreated(true);
                }
                return cachedValue;
            }
            return factory.Invoke();
        }
    }
    /// <summary>
    /// A live view of the owning dictionary's values, so it shares that dictionary's on-demand
    /// evaluation.
    /// </summary>
    private sealed class ValueCollection2 : System.Collections.Generic.ICollection<TValue>, System.Collections.Generic.IEnumerable<TValue>, System.Collections.IEnumerable {
        private readonly System.Collections.Generic.IDictionary<TKey, TValue> dictionary;
        public ValueCollection2(System.Collections.Generic.IDictionary<TKey, TValue> dictionary) {
            this.dictionary = dictionary;
        }
        public System.Collections.Generic.IEnumerator<TValue> GetEnumerator() {
            foreach (System.Collections.Generic.KeyValuePair<TKey, TValue> item in dictionary) {
                yield return item.Value;
            }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
        public void Add(TValue item) {
            throw new System.NotSupportedException();
        }
        public void Clear() {
            throw new System.NotSupportedException();
        }
        public bool Contains(TValue item) {
            // Linear search that produces values in order and stops at the first equal one.
            foreach (System.Collections.Generic.KeyValuePair<TKey, TValue> pair in dictionary) {
                if (object.Equals(item, pair.Value)) {
                    return true;
                }
            }
            return false;
        }
        public void CopyTo(TValue[] array, int arrayIndex) {
            throw new System.NotSupportedException();
        }
        public bool Remove(TValue item) {
            throw new System.NotSupportedException();
        }
        public int Count {
            get {
                // Count comes from the dictionary, so no values are produced.
                return dictionary.Count;
            }
        }
        public bool IsReadOnly {
            get {
                return true;
            }
        }
    }
}
