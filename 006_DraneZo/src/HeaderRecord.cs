using System.IO;

internal sealed class HeaderRecord : BinaryRecord10
{
    private PackedFlagsRecord header = new PackedFlagsRecord();
    private byte version;

    public HeaderRecord()
    {
    }

    internal PackedFlagsRecord GetHeader() => this.header;

    public byte GetVersion() => this.version;

    public void SetVersion(byte value)
    {
        this.version = value;
    }

    /// <summary>
    /// The read order must mirror WriteContent: the packed header first, then a single version
    /// byte.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        this.header.ReadFrom(reader);
        this.version = reader.ReadByte();
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        this.header.__nc8fb41e595cffe61f801d7f9(writer);
        writer.Write(this.version);
    }
}
