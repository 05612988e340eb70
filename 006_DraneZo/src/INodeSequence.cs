/// <summary>
/// Generic sequence of T with indexed and current access, span and range views, joining two items
/// and filling a range.
/// </summary>
internal interface INodeSequence<T> : ICounter4
{
    T GetItem(int index);

    T GetCurrent();

    IDocumentNode2 GetSpan();

    INodeTree GetRange();

    void SetFlag(bool value);

    T GetAt(int index);

    string Join(T first, T second);

    void Fill(T target, int start, int count, T value);
}
