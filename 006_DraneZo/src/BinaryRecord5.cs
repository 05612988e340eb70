/*
 * Holds a binary record made of a flags header, a 16-byte checksum and a content footer, and reads
 * and writes them in that fixed order through the base record's content hooks.
 */
using System.IO;

internal sealed class BinaryRecord5 : BinaryRecord10
{
    private byte[] checksum;
    private FlagsState header = new FlagsState();
    private ContentRecord footer = new ContentRecord();

    public BinaryRecord5() : base()
    {
    }

    internal FlagsState GetHeader()
    {
        return this.header;
    }

    internal void SetHeader(FlagsState value)
    {
        this.header = value;
    }

    internal byte[] GetChecksum()
    {
        return this.checksum;
    }

    internal void SetChecksum(byte[] value)
    {
        this.checksum = value;
    }

    internal ContentRecord GetFooter()
    {
        return this.footer;
    }

    internal void SetFooter(ContentRecord value)
    {
        this.footer = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        this.header.ReadFrom(reader);
        // ReadBytes returns fewer than 16 bytes if the stream ends first, and WriteContent writes
        // whatever array is set. The array must be 16 bytes for the record to round-trip, and
        // non-null before writing.
        this.checksum = reader.ReadBytes(16);
        this.footer.ReadFrom(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        this.header.WriteTo(writer);
        writer.Write(this.checksum);
        this.footer.WriteTo(writer);
    }
}
