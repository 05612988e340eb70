/// <summary>
/// A ring buffer of reference-type items that also exposes a cursor and a reference, both of which
/// can be read and replaced.
/// </summary>
internal interface ILinkedRingBuffer<T> : IRingBuffer<T> where T : class
{
    BufferCursor<T> GetCursor();

    void SetCursor(BufferCursor<T> cursor);

    Reference<T> GetReference();

    void SetReference(Reference<T> reference);
}
