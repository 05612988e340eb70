/// <summary>
/// Reads and writes a record made of a 16-bit header followed by SprmEntry items, padded to an even
/// length. ReadContent needs SetDataSize to be called first. The size counts from the header, items
/// are read until that many bytes are consumed and are appended to the existing list, and an odd
/// size skips one pad byte, so a size of 7 consumes 8 bytes. WriteContent adds a zero byte when the
/// written length is odd and leaves the data size unchanged.
/// </summary>
internal sealed class PaddedItemRecord : BinaryRecord10
{
    private ushort header;
    private ushort dataSize;
    private System.Collections.Generic.List<SprmEntry> items = [];
    public PaddedItemRecord() { }
    public ushort GetHeader()
    {
        return header;
    }
    public void SetHeader(ushort value)
    {
        header = value;
    }
    public System.Collections.Generic.List<SprmEntry> GetItems()
    {
        return items;
    }
    public void SetItems(System.Collections.Generic.List<SprmEntry> value)
    {
        items = value;
    }
    internal ushort GetDataSize()
    {
        return dataSize;
    }
    internal void SetDataSize(ushort value)
    {
        dataSize = value;
    }
    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        long endPosition = reader.BaseStream.Position + GetDataSize();
        header = reader.ReadUInt16();
        while (reader.BaseStream.Position < endPosition)
        {
            SprmEntry item = new SprmEntry();
            item.ReadFrom(reader);
            items.Add(item);
        }
        if (GetDataSize() % 2 != 0)
        {
            reader.ReadByte();
        }
    }
    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        long start = writer.BaseStream.Position;
        writer.Write(header);
        foreach (SprmEntry item in items)
        {
            item.WriteTo(writer);
        }
        // padding
        if ((writer.BaseStream.Position - start) % 2 != 0)
        {
            writer.Write((byte)0);
        }
    }
}
