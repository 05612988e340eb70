/// <summary>
/// Generic buffer of T extending IIndexTracker, with indexed and current access, removal,
/// replacement, slicing and a read-only switch.
/// </summary>
internal interface IBuffer<T> : IIndexTracker
{
    T GetItem(int index);

    T GetCurrent();

    RuleIterator GetIterator();

    INodeOps GetSlice();

    void SetReadOnly(bool readOnly);

    T RemoveAt(int index);

    string Compare(T first, T second);

    void Replace(T item, int start, int count, T replacement);
}
