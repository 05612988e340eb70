internal sealed class TableReader3
{
    private SegmentReader reader;
    private ScriptSession session;
    public TableReader3(ScriptSession session, SegmentReader reader)
    {
        this.reader = reader;
        this.session = session;
    }
    /// <summary>
    /// Seeks to the renderer's maximum value, then reads a format byte. Format 0 reads one byte per
    /// session depth. Format 3 reads a big-endian count, then count*3+2 bytes. Any other format
    /// leaves the data empty.
    /// </summary>
    public void ReadPayload(RunLengthTable table)
    {
        this.reader.SeekAbsolute(this.session.GetCurrentCell().GetRenderer().GetMaximumValue());
        table.SetFormat(this.reader.ReadByte());
        int length = 0;
        switch (table.GetFormat())
        {
        case 0:
            length = this.session.Depth();
            break;
        case 3:
            {
                int count = this.reader.ReadUShortBigEndianAlt();
                length = count * 3 + 2;
                break;
            }
        }
        table.SetData(new byte[length]);
        for (int i = 0; i < table.GetData().Length; i++)
        {
            table.GetData()[i] = this.reader.ReadByte();
        }
    }
}
