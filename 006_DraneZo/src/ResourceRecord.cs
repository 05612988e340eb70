/// <summary>
/// Reads a big-endian record. It moves to Checksum + 2 unless already there, reads 16-bit flags and
/// a 32-bit offset, then builds the child entry at Checksum plus that offset using the flags.
/// </summary>
internal sealed class ResourceRecord : NamedEntry2
{
    private ushort flags;

    private NamedEntry2 child;

    public ushort GetFlags()
    {
        return flags;
    }

    public NamedEntry2 GetChild()
    {
        return child;
    }

    internal override string GetName()
    {
        return StringDecoder2.GetString(1580480877);
    }

    internal override void Read(BigEndianReader reader)
    {
        if (reader.GetPosition() != Checksum + 2u)
        {
            reader.Seek(Checksum + 2u);
        }

        flags = reader.ReadUInt16();
        uint offset = reader.ReadUInt32();
        child = OffsetSegment.Create(Checksum + offset, reader, flags);
    }
}
