/// <summary>
/// Holds a count and three uint arrays for offsets, sizes and hashes; the arrays stay null until
/// assigned.
/// </summary>
internal sealed class BufferInfo
{
    public uint Length;

    public uint[] Offsets;

    public uint[] Sizes;

    public uint[] Hashes;

    public BufferInfo()
    {
        Length = 0u;
    }
}
