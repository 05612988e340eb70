/// <summary>
/// Counted collection read by index, with range and tree views, a read-only switch and replacement.
/// </summary>
internal interface IIndexedCollection5<T0> : ICounterSet
{
    T0 GetAt(int index);
    T0 GetFirst();
    ITableView GetRange();
    INodeTree2 GetTree();
    void SetReadOnly(bool readOnly);
    T0 ItemAt(int index);
    string Compare(T0 first, T0 second);
    void Replace(T0 target, int start, int count, T0 source);
}
