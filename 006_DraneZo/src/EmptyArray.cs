/// <summary>
/// Provides one shared zero-length array per element type T, so callers reuse it instead of
/// allocating new empty arrays.
/// </summary>
internal static class EmptyArray<T>
{
    public static readonly T[] Value = [];
}
