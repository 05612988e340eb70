/// <summary>
/// Reads a 16-bit kind and then a 32-bit length, in that order. GetCategory keeps the low seven
/// bits of kind, so a kind of 0x0085 gives category 5.
/// </summary>
internal sealed class TagHeader
{
    private ushort _kind;
    private uint _length;

    public ushort GetKind()
    {
        return _kind;
    }

    private void SetKind(ushort value)
    {
        _kind = value;
    }

    public byte GetCategory()
    {
        return (byte) (GetKind() & 0x7F);
    }

    public uint GetLength()
    {
        return _length;
    }

    private void SetLength(uint value)
    {
        _length = value;
    }

    public static TagHeader Read(BinaryStreamReader reader)
    {
        var tagHeader = new TagHeader();
        tagHeader.SetKind(reader.ReadUInt16());
        tagHeader.SetLength(reader.ReadUInt32());

        return tagHeader;
    }
}
