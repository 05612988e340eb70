/// <summary>
/// Holds a table's tag, length and byte array, and writes values into that array at given offsets
/// through BigEndianWriter2.
/// </summary>
internal class TableWriter
{
    public TableRecord2 tableRecord;

    public byte[] data;

    private BigEndianWriter2 writer;

    public TableWriter(string tag, byte[] data)
    {
        tableRecord = new TableRecord2();
        tableRecord.Tag = tag;
        // The length is fixed from the array given here and is not updated by later writes.
        tableRecord.Length = (uint)data.Length;
        this.data = data;
        writer = new BigEndianWriter2(data);
    }

    protected void WriteValue(int offset, int value)
    {
        // Each write seeks first, so calls need not come in offset order; the C# type of value
        // picks the writer overload and so how many bytes are written.
        writer.Seek(offset);
        writer.Write(value);
    }

    protected void WriteValue(int offset, uint value)
    {
        writer.Seek(offset);
        writer.Write(value);
    }

    protected void WriteValue(int offset, short value)
    {
        writer.Seek(offset);
        writer.Write(value);
    }

    protected void WriteUInt16Value(int offset, ushort value)
    {
        writer.Seek(offset);
        writer.WriteUInt16(value);
    }

    protected void WriteValue(int offset, byte value)
    {
        writer.Seek(offset);
        writer.Write(value);
    }
}
