/// <summary>
/// Wraps the buffer and element count taken from the growable list into a ReadOnlyArray.
/// </summary>
internal static class ResultArrayFactory
{
    internal static ReadOnlyArray<T> ToArrayBuffer<T>(ref GrowableList<T> dataStream) where T : ElementBase
    {
        dataStream.TakeBuffer(out T[] items, out int mallocSize);

        return new ReadOnlyArray<T>(items, mallocSize);
    }
}
