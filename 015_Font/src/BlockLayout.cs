/// <summary>
/// Picks the smallest Depth whose Capacity, 8 to the power Depth, reaches count, then lays out four
/// consecutive offsets from 256 + 8 × Depth; for count 10 that gives Depth 2, Capacity 64 and
/// offsets 272 to 275.
/// </summary>
internal sealed class BlockLayout
{
    public int TableOffset;

    public int ChecksumOffset;

    public int DataOffset;

    public int Capacity;

    public int EndOffset;

    public int Depth;

    public BlockLayout(int count)
    {
        Depth = 1;
        Capacity = 1 + (1 << 3 * Depth) - 1;
        while (Capacity < count)
        {
            Depth++;
            Capacity = 1 + (1 << 3 * Depth) - 1;
        }
        TableOffset = 256 + 8 * Depth;
        ChecksumOffset = TableOffset + 1;
        DataOffset = ChecksumOffset + 1;
        EndOffset = DataOffset + 1;
    }
}
