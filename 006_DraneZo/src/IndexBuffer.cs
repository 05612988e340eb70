/// <summary>
/// Pairs an array of integer indices with a long offset.
/// </summary>
internal struct IndexBuffer
{
    public int[] Indices;
    public long Offset;
}
