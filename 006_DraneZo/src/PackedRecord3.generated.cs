/// <summary>
/// Reads and writes a record as an Int32 identifier followed by one packed UInt32. In that UInt32,
/// bits 0-3 are kind, bit 4 is the mark flag, bit 5 says whether a nested PropertyTable follows,
/// and the byte cast keeps bits 6-13 as upperBits. ReadContent creates and reads the nested table
/// only when bit 5 is set, and WriteContent writes it under the same condition. Example: packed
/// 0x65 gives kind 5, mark 0, nested 1, upperBits 1.
/// </summary>
internal sealed class PackedRecord3 : BinaryRecord10
{
    public bool GetHasNested()
    {
        return hasNested;
    }

    public void SetHasNested(bool value)
    {
        hasNested = value;
    }

    public int GetIdentifier()
    {
        return identifier;
    }

    public byte GetKind()
    {
        return kind;
    }

    public PropertyTable GetNested()
    {
        return nested;
    }

    public void SetNested(PropertyTable value)
    {
        nested = value;
    }

    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        identifier = reader.ReadInt32();
        uint packed = reader.ReadUInt32();
        kind = (byte)(packed & 15u);
        isMarked = (packed & 16u) == 16u;
        hasNested = (packed & 32u) == 32u;
        upperBits = (byte)(packed >> 6);
        if (hasNested)
        {
            nested = new PropertyTable();
            nested.ReadFrom(reader);
        }
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        writer.Write(identifier);
        byte kindBits = kind;
        int markBit;
        if (isMarked)
        {
            markBit = 16;
        }
        else
        {
            markBit = 0;
        }

        writer.Write((uint)(kindBits | markBit | (hasNested ? 32 : 0)) | (uint)upperBits << 6);

        if (hasNested)
        {
            nested.WriteTo(writer);
        }
    }

    private int identifier;
    private byte kind;
    private bool isMarked;
    private bool hasNested;
    private byte upperBits;
    private PropertyTable nested;
}
