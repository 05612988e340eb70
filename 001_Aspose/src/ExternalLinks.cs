internal sealed partial class ExternalLinks : System.Collections.Generic.IEnumerable<ResourceBase>, System.Collections.IEnumerable {
    /// <summary>
    /// Keeps items in the order they were given; Count and ToList read from this list.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.Collections.Generic.List<ResourceBase> items;
    /// <summary>
    /// Groups items by their GetOptions() key using that key type's own equality. Each bucket keeps
    /// source order, so its first entry is the earliest match.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.Collections.Generic.Dictionary<BinaryValueHolder, System.Collections.Generic.List<ResourceBase>> itemsByKey = new System.Collections.Generic.Dictionary<BinaryValueHolder, System.Collections.Generic.List<ResourceBase>>();
    /// <summary>
    /// The key's bucket is this same list object, not a copy, so changes made through GetItems also
    /// appear in that bucket.
    /// </summary>
    public ExternalLinks(ResourceBase item) {
        items = new System.Collections.Generic.List<ResourceBase>(1){item};
        itemsByKey[item.GetOptions()] = items;
    }
    /// <summary>
    /// Copies the source once, and items with equal keys share one bucket. A null item throws when
    /// GetOptions is called on it.
    /// </summary>
    public ExternalLinks(System.Collections.Generic.IEnumerable<ResourceBase> source) {
        items = new System.Collections.Generic.List<ResourceBase>(source);
        foreach (ResourceBase item in items) {
            BinaryValueHolder key = item.GetOptions();
            System.Collections.Generic.List<ResourceBase> bucket;
            if (!itemsByKey.TryGetValue(key, out bucket)) {
                itemsByKey[key] = bucket = new System.Collections.Generic.List<ResourceBase>(1);
            }
            bucket.Add(item);
        }
    }
    /// <summary>
    /// Behaves the same as FindFirst and yields null when no item has the key.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public ResourceBase this[BinaryValueHolder key] {
        get {
            return FindFirst(key);
        }
    }
    /// <summary>
    /// Returns the earliest item with this key, or null if there is none. A null key makes the
    /// dictionary lookup throw ArgumentNullException.
    /// </summary>
    public ResourceBase FindFirst(BinaryValueHolder key) {
        System.Collections.Generic.List<ResourceBase> bucket;
        if (!itemsByKey.TryGetValue(key, out bucket)) {
            return null;
        }
        return bucket[0];
    }
    public int Count() {
        return items.Count;
    }
    /// <summary>
    /// Returns a new list on each call, so callers may change it without affecting this collection.
    /// </summary>
    public System.Collections.Generic.IList<ResourceBase> ToList() {
        return new System.Collections.Generic.List<ResourceBase>((System.Collections.Generic.IEnumerable<ResourceBase>)items);
    }
    /// <summary>
    /// Always returns a fresh list, which is empty when the key is absent; the stored bucket itself
    /// is never handed out.
    /// </summary>
    public System.Collections.Generic.IList<ResourceBase> FindAll(BinaryValueHolder key) {
        System.Collections.Generic.List<ResourceBase> bucket;
        if (!itemsByKey.TryGetValue(key, out bucket)) {
            return new System.Collections.Generic.List<ResourceBase>(0);
        }
        return new System.Collections.Generic.List<ResourceBase>((System.Collections.Generic.IEnumerable<ResourceBase>)bucket);
    }
    /// <summary>
    /// Non-generic enumeration forwards to the generic GetEnumerator.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }
    /// <summary>
    /// Hands out the stored list itself rather than a copy.
    /// </summary>
    internal System.Collections.Generic.List<ResourceBase> GetItems() {
        return items;
    }
}
