/// <summary>
/// Buffer over items of type T that adds indexed reads, the first item, a cursor, a range and a
/// read-only switch. It also offers a comparison that returns a string and a fill over a range.
/// </summary>
internal interface IIndexedBuffer<T> : IBuffer2
{
    T GetItem(int index);
    T GetFirst();
    IGlyphLookup2 GetCursor();
    BufferRange GetRange();
    void SetReadOnly(bool readOnly);
    T ReadAt(int index);
    string Compare(T first, T second);
    void Fill(T value, int start, int count, T defaultValue);
}
