/// <summary>
/// Name-keyed store of entities backed by a dictionary; setting an existing name replaces its
/// entry, and removing or looking up an absent name does not throw.
/// </summary>
internal sealed class NamedValueMap : IAttributeMap2, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, NamedEntity>>, System.Collections.IEnumerable {
    private System.Collections.Generic.Dictionary<string, NamedEntity> entries = new System.Collections.Generic.Dictionary<string, NamedEntity>(5);
    public NamedValueMap() { }
    /// <summary>
    /// Returns the stored value, so a caller can assign and use it in one expression.
    /// </summary>
    public NamedEntity Set(string name, NamedEntity value) {
        entries[name] = value;
        return value;
    }
    public void Remove(string name) {
        entries.Remove(name);
    }
    /// <summary>
    /// An absent name yields the out parameter's default, which is null for a reference type,
    /// rather than an exception.
    /// </summary>
    public NamedEntity Get(string name) {
        NamedEntity value;
        TryGetValue(name, out value);
        return value;
    }
    public bool TryGetValue(string name, out NamedEntity value) {
        return entries.TryGetValue(name, out value);
    }
    public int Count() {
        return entries.Count;
    }
    public System.Collections.Generic.IEnumerable<NamedEntity> GetValues() {
        return entries.Values;
    }
    public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, NamedEntity>> GetEnumerator() {
        return entries.GetEnumerator();
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }
}
