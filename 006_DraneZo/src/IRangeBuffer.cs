/// <summary>
/// Indexed buffer of T with pop, peek, compare, range fill, a read-only switch, and iterator and
/// emitter creation.
/// </summary>
internal interface IRangeBuffer<T> : ISelectionState
{
    T GetAt(int index);

    T Pop();

    ITextRange2 CreateIterator();

    IEmitter CreateEmitter();

    void SetReadOnly(bool readOnly);

    T PeekAt(int offset);

    string Compare(T first, T second);

    void Fill(T value, int start, int count, T defaultValue);
}
