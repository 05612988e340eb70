/// <summary>
/// Value type that pairs an int index array with a long offset. Copies of the struct share the same
/// array.
/// </summary>
internal struct IndexRange
{
    public int[] Indices;
    public long Offset;
}
