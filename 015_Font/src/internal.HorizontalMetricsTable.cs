/// <summary>
/// Reads count records of a big-endian unsigned advance width and a signed side bearing from the
/// raw table data at construction. It serves them by glyph index, and any index past the last
/// record reuses that last record's values.
/// </summary>
internal sealed class HorizontalMetricsTable : TableWriter
{
    public int MetricCount;
    private ushort[] advanceWidths;
    private short[] leftSideBearings;
    public HorizontalMetricsTable(int count, byte[] data): base(FourCc.KnownTag05, data)
    {
        // A positive count guarantees that MetricCount-1 is a valid fallback index in both
        // getters.
        if (count <= 0)
        {
            throw new System.ArgumentException(StringDecoder.GetString(1905220798));
        }
        BigEndianReader reader = new BigEndianReader(data);
        MetricCount = count;
        advanceWidths = new ushort[count];
        leftSideBearings = new short[count];
        for (int index = 0; index < count; index++)
        {
            advanceWidths[index] = reader.ReadUInt16();
            leftSideBearings[index] = reader.ReadInt16();
        }
    }
    public ushort GetAdvanceWidth(int index)
    {
        // Example: with MetricCount 3, index 7 returns the entry at 2. Negative indexes are not
        // redirected and go straight to the array.
        if (index >= MetricCount)
        {
            return advanceWidths[MetricCount - 1];
        }
        return advanceWidths[index];
    }
    public short GetLeftSideBearing(int index)
    {
        if (index >= MetricCount)
        {
            return leftSideBearings[MetricCount - 1];
        }
        return leftSideBearings[index];
    }
}
