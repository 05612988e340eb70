/// <summary>
/// Holds two half-open integer ranges, one starting at firstSector and one at dataOffset, and tests
/// single offsets or whole objects against them. SortByEnd sorts an array in place by the end of
/// the data range, in ascending order.
/// </summary>
internal sealed class OffsetRange
{
    internal readonly int firstSector;
    internal readonly int sectorCount;
    internal readonly int dataOffset;
    internal readonly int dataLength;
    internal OffsetRange(int xIndex, int xLength, int yIndex, int yLength)
    {
        this.firstSector = xIndex;
        this.sectorCount = xLength;
        this.dataOffset = yIndex;
        this.dataLength = yLength;
    }

    internal bool Contains(long offset) { return ((offset >= this.firstSector) && (offset < this.firstSector + this.sectorCount)) || ((offset >= this.dataOffset) && (offset < this.dataOffset + this.dataLength)); }
    /// <summary>
    /// An object counts as contained when both its first and last byte offsets fall in either
    /// range. For example, offset 100 with length 20 checks 100 and 119, and the two may lie in
    /// different ranges. When the header is big-endian with a non-zero GetQuaternary value, the
    /// check moves to the table entry that value names. A missing header or entry gives false.
    /// </summary>
    internal bool Contains(IChannelState state)
    {
        RecordHeader6 header = state.GetXrefEntry();
        if (header == null) { return false; }

        IIndexedCollection2 entry;

        if (header.IsBigEndian() && header.GetQuaternary() != 0)
        {
            entry = state.GetXrefTable().GetEntry(header.GetQuaternary());
            if (entry == null) { return false; }

            state = entry.GetCurrent();

            if (state.GetXrefEntry() == null) { return false; }
        }

        PdfStream stream = state.GetAbma();
        long length;
        if (stream != null) { length = stream.GetPdfValue().StartOffset(); }
        else { length = state.StartOffset(); }

        return this.Contains(state.GetXrefEntry().GetObjectOffset()) && this.Contains(state.GetXrefEntry().GetObjectOffset() + length - 1);
    }

    internal int GetDataEnd() { return this.dataOffset + this.dataLength; }

    internal static void SortByEnd(OffsetRange[] areas)
    {
        System.Array.Sort(areas, (e, g) => (e.dataOffset + e.dataLength).CompareTo(g.dataOffset + g.dataLength));
    }
}
