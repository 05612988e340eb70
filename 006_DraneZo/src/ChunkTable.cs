/// <summary>
/// Holds unsigned header values (counts, dimensions, revision, timestamp, checksum) next to an
/// array of LayoutState7 entries, with no behavior beyond construction.
/// </summary>
internal sealed class ChunkTable
{
    public uint Sequence;
    public uint Count;
    public uint Flags;
    public uint Width;
    public uint Height;
    public uint Depth;
    public uint Stride;
    public uint Capacity;
    public uint Revision;
    public uint Generation;
    public uint Timestamp;
    public uint Checksum;
    public LayoutState7[] Chunks;
    /// <summary>
    /// Zeroes every scalar field but leaves Chunks null, so callers must allocate the array before
    /// indexing it.
    /// </summary>
    public ChunkTable()
    { 
         {
            Sequence = 0u;
            Count = 0u;
            Flags = 0u;
            Width = Height = Depth = Stride = 0u;
            Capacity = 0u;
            Revision = 0u;
            Generation = 0u;
            Timestamp = 0u;
            Checksum = 0u;
        }
    }
}
