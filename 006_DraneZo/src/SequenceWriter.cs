/// <summary>
/// Refresh writes a zero byte, then one 16-bit value from table.GetValues() for each segment index
/// from 1 to count - 1, skipping entry 0. With one segment or none, only the zero byte is written.
/// </summary>
sealed class SequenceWriter : IRefreshable4
{
    private SparseTable table;
    private SegmentedBuffer buffer;
    private StreamWrapper writer;

    public SequenceWriter(SegmentedBuffer buffer, SparseTable table, StreamWrapper writer)
    {
        this.table = table;
        this.buffer = buffer;
        this.writer = writer;
    }

    public void Refresh()
    {
        writer.WriteUInt8(0);
        for (int count = buffer.GetSegmentCount(), i = 1; i < count; i++)
        {
            writer.WriteUInt16Bytes(table.GetValues()[i]);
        }
    }
}
