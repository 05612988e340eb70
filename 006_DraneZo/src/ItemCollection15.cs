/// <summary>
/// Base for XML node collections that keep an ordered list of entry collections. Add, Remove and
/// RemoveAt change the list under the lock from GetSyncRoot, while the count, indexer, GetItems and
/// enumeration read it without that lock. Add passes each item through IsValidItem, which derived
/// classes can override to filter entries.
/// </summary>
internal abstract class ItemCollection15 : NodeFactory4, IItemCollection, System.Collections.Generic.IEnumerable<IEntryCollection> {
    private readonly System.Collections.Generic.List<IEntryCollection> items = new System.Collections.Generic.List<IEntryCollection>();
    protected ItemCollection15(Address2 address, IXmlNamespaceResolver2 resolver, bool flag = false) : base(address, resolver, flag) { }
    protected ItemCollection15(IXmlNamespaceResolver2 resolver, bool flag = false) : base(resolver, flag) { }
    protected ItemCollection15(System.Xml.XmlNode node, IXmlNamespaceResolver2 resolver, bool flag = false) : base(node, resolver, flag) { }

    public int GetCount() {
        return items.Count;
    }

    public IEntryCollection this[int index] {
        get {
            return items[index];
        }
    }

    /// <summary>
    /// Returns a copied array, so later changes to the collection do not affect it.
    /// </summary>
    public IEntryCollection[] GetItems() {
        return items.ToArray();
    }

    public void Add(IEntryCollection item) {
        lock (GetSyncRoot()) {
            // Items failing IsValidItem are dropped silently; by default only null is rejected.
            if (IsValidItem(item))
                items.Add(item);
        }
    }

    public void Remove(IEntryCollection item) {
        lock (GetSyncRoot()) {
            items.Remove(item);
        }
    }

    public void RemoveAt(int index) {
        lock (GetSyncRoot()) {
            items.RemoveAt(index);
        }
    }

    protected virtual bool IsValidItem(IEntryCollection item) {
        return (item != null) ? true : false;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return items.GetEnumerator();
    }

    public System.Collections.Generic.IEnumerator<IEntryCollection> GetEnumerator()
    {
        return items.GetEnumerator();
    }
}
