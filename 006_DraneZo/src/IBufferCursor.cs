/// <summary>
/// Cursor over a buffer of T that reads the current or previous item, reports position and length,
/// and clears, inserts or appends items.
/// </summary>
internal interface IBufferCursor<T> {
    bool HasCurrent();
    T GetCurrent();
    bool HasPrevious();
    T Previous();
    int GetPosition();
    int GetLength();
    void Clear();
    void Insert(T item);
    void Append(T item);
}
