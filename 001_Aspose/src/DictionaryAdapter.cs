/// <summary>
/// Presents an existing IDictionary through the ReadOnlyDictionaryBase contract by forwarding each
/// lookup, count, copy and enumeration straight to the wrapped instance. Only the reference is
/// held, so later changes to the source show through the adapter. Keys and Values hand out a fresh
/// ReadOnlyCollectionWrapper over the source collections on every access.
/// </summary>
internal sealed class DictionaryAdapter<TKey, TValue> : ReadOnlyDictionaryBase<TKey, TValue> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.Collections.Generic.IDictionary<TKey, TValue> dictionary;

    /// <summary>
    /// A null source is rejected here, so no other member needs to check the field.
    /// </summary>
    internal DictionaryAdapter(System.Collections.Generic.IDictionary<TKey, TValue> source) {
        if (source == null) {
            throw new System.ArgumentNullException(StringTable.GetString(-301654778));
        }

        dictionary = source;
    }

    public override bool Contains(System.Collections.Generic.KeyValuePair<TKey, TValue> item) {
        return dictionary.Contains(item);
    }

    public override bool ContainsKey(TKey key) {
        return dictionary.ContainsKey(key);
    }

    public override void CopyTo(System.Collections.Generic.KeyValuePair<TKey, TValue>[] array, int index) {
        dictionary.CopyTo(array, index);
    }

    public override int Count {
        get {
            return dictionary.Count;
        }
    }

    public override System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<TKey, TValue>> GetEnumerator() {
        return dictionary.GetEnumerator();
    }

    public override System.Collections.Generic.ICollection<TKey> Keys {
        get {
            return new ReadOnlyCollectionWrapper<TKey>(dictionary.Keys);
        }
    }

    public override bool TryGetValue(TKey key, out TValue value) {
        return dictionary.TryGetValue(key, out value);
    }

    public override System.Collections.Generic.ICollection<TValue> Values {
        get {
            return new ReadOnlyCollectionWrapper<TValue>(dictionary.Values);
        }
    }

    /// <summary>
    /// Reads through the source's own indexer, so a missing key behaves as that dictionary defines
    /// it, unlike TryGetValue, which reports it with false.
    /// </summary>
    protected override TValue GetValue(TKey key) {
        return dictionary[key];
    }
}
