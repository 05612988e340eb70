/// <summary>
/// Shared zero-length array per element type, reused instead of allocating new empty arrays.
/// </summary>
static class EmptyArray<T>
{
    public static readonly T[] Empty = new T[0];
}
