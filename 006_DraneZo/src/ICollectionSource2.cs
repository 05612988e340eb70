/// <summary>
/// Generic cursor-style collection contract: query the first and previous items, index and
/// position, reset, and add or remove items.
/// </summary>
internal interface ICollectionSource2<T> {
    bool HasItems();
    T GetFirstItem();
    bool HasPrevious();
    T GetPreviousItem();
    int GetIndexValue();
    int GetPosition();
    void Reset();
    void Add(T item);
    void Remove(T item);
}
