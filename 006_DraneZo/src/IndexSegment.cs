/// <summary>
/// Mutable value type pairing an int index array with a long length; copies share the same array.
/// </summary>
internal struct IndexSegment {
    public int[] Indices;
    public long Length;
}
