/// <summary>
/// Four bytes, unsigned index then signed offset; WriteTo keeps the reader's order.
/// </summary>
internal struct PackedOffset
{
    internal ushort Index;
    internal short Offset;

    internal PackedOffset(ushort index, short offset)
    {
        Index = index;
        Offset = offset;
    }

    internal PackedOffset(PackedReader reader)
    {
        Index = reader.ReadUInt16();
        Offset = reader.ReadInt16();
    }

    internal void WriteTo(BinaryWriter2 writer)
    {
        writer.Write(Index);
        writer.Write(Offset);
    }
}
