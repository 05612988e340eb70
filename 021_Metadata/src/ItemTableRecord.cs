/// <summary>
/// Holds a table read from a binary reader: three 16-bit header values, then that many name
/// records, then encoded data found past the header. All setters are private, so the values come
/// only from WriteSignature, which reads the fields despite its name.
/// </summary>
internal sealed class ItemTableRecord : RecordWriterBase
{
    private ushort flags;
    private ushort itemCount;
    private ushort dataLength;
    private OpenTypeNameRecord[] items;
    private ushort version;

    public ushort Flags()
    {
        return flags;
    }

    private void SetFlags(ushort value)
    {
        flags = value;
    }

    public ushort ItemCount()
    {
        return itemCount;
    }

    private void SetItemCount(ushort value)
    {
        itemCount = value;
    }

    public ushort DataLength()
    {
        return dataLength;
    }

    private void SetDataLength(ushort value)
    {
        dataLength = value;
    }

    public OpenTypeNameRecord[] Items()
    {
        return items;
    }

    private void SetItems(OpenTypeNameRecord[] value)
    {
        items = value;
    }

    public ushort Version()
    {
        return version;
    }

    private void SetVersion(ushort value)
    {
        version = value;
    }

    public override string Signature
    {
        get
        {
            return StringTable.GetTagName(-510273892);
        }
    }

    public override void WriteSignature(BinaryFieldReader reader)
    {
        var position = reader.GetPosition();
        SetFlags(reader.ReadUInt16());
        SetItemCount(reader.ReadUInt16());
        SetDataLength(reader.ReadUInt16());
        // The count read just above sizes the array, so a count of zero yields an empty item list.
        var records = new OpenTypeNameRecord[ItemCount()];
        int index = 0;
        while (index < records.Length)
        {
            records[index] = OpenTypeNameRecord.Read(reader);
            index++;
        }

        // The data offset counts from where this table began, so a start of 100 and a length of 30
        // give 130.
        var offset = position + DataLength();
        var blocks = records;
        EncodedBlockBase.ApplyAll(offset, blocks, reader);
        SetItems(records);
    }
}
