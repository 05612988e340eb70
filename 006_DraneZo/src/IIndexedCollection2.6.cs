/// <summary>
/// Position-indexed collection with get and set, move, removal, clearing, prefix, suffix and name
/// lookup; its indexer is named Element.
/// </summary>
internal interface IIndexedCollection2 : IPropertyAccessor, zhn {
    object GetItem<T>();
    string GetName(string key);
    void Clear();
    void Move(int fromIndex, int toIndex);
    string GetPrefix();
    string GetSuffix();
    void RemoveAt(int index);
    [System.Runtime.CompilerServices.IndexerName("Element")]
    object this[int index] {
        get;
        set;
    }

}
