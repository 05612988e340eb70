/// <summary>
/// A list sorted by numeric key, where each key owns an ItemList of draw items. A side dictionary
/// mirrors the same lists for lookup by key. AddItem creates a list the first time a key's lookup
/// yields null, adds it to both collections and then appends the item. The indexer reads the
/// dictionary, while GetValueAt reads in ascending key order.
/// </summary>
internal sealed class SeriesGroupList : System.Collections.Generic.SortedList<double, ItemList> {
    private readonly KeyValueItem<double, ItemList> groups;
    public SeriesGroupList() {
        groups = new KeyValueItem<double, ItemList>();
    }
    public void AddItem(double key, DrawItem item) {
        ItemList list = groups[key];
        if (list == null) {
            list = new ItemList();
            ((System.Collections.Generic.Dictionary<double, ItemList>)groups).Add(key, list);
            base.Add(key, list);
        }
        ((System.Collections.Generic.List<DrawItem>)list).Add(item);
    }
    public new ItemList this[double key] {
        get {
            return groups[key];
        }
    }
    /// <summary>
    /// Example: after adding keys 3.0 and then 1.0, index 0 returns the list for 1.0.
    /// </summary>
    public ItemList GetValueAt(int index) {
        return base.Values[index];
    }
}
