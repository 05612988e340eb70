/*
 * Reads and writes a fixed-shape binary chunk: a header checked against a default pattern, then a
 * flags value carried in the header, then 32-bit position and size fields.
 */
using System;
using System.IO;

internal sealed class ChunkRecord2 : BinaryRecord10
{
    private long position;
    private long size;
    private PackedHeader3 header = new PackedHeader3();
    /// <summary>
    /// -1 means the flags have not been set, and WriteContent refuses to write until they are.
    /// </summary>
    private short flags = -1;

    public ChunkRecord2()
    {
    }

    internal PackedHeader3 GetHeader()
    {
        return this.header;
    }

    internal void SetHeader(PackedHeader3 value)
    {
        this.header = value;
    }

    internal long GetPosition()
    {
        return this.position;
    }

    internal void SetPosition(long value)
    {
        this.position = value;
    }

    internal long GetSize()
    {
        return this.size;
    }

    internal void SetSize(long value)
    {
        this.size = value;
    }

    internal short GetFlags()
    {
        return this.flags;
    }

    internal void SetFlags(short value)
    {
        this.flags = value;
    }

    /// <summary>
    /// The same pattern serves two purposes: on read it is matched against the stream, and on write
    /// it is the template for the new header.
    /// </summary>
    public static RecordFilter CreateDefaultHeader()
    {
        RecordFilter filter = new RecordFilter();
        filter.SetSecondShort(0);
        filter.SetInt(61448);
        filter.SetLong(8L);
        return filter;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        // A stream that does not start with the expected header pattern is rejected before any
        // field is read.
        if (!RecordFilter.Matches(CreateDefaultHeader(), reader))
        {
            throw new FormatException(StringDecoder2.GetString(1579472072));
        }

        this.GetHeader().ReadFrom(reader);
        // The flags come from the header's middle field, so they have to be read after the header.
        this.SetFlags(this.GetHeader().GetMid());
        // Both fields are read as unsigned 32-bit values, so they fit in the long fields as
        // non-negative numbers.
        this.SetPosition(BinaryHelper.ReadUInt32(reader));
        this.SetSize(BinaryHelper.ReadUInt32(reader));
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        if (this.GetFlags() == -1)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579472124));
        }

        // Every write rebuilds the header from the default pattern and replaces any header read
        // earlier. Only the flags are carried over into it.
        this.SetHeader(CreateDefaultHeader().Build());
        this.GetHeader().SetMid(this.GetFlags());
        this.GetHeader().WriteTo(writer);
        BinaryHelper.WriteInt32(writer, this.GetPosition());
        BinaryHelper.WriteInt32(writer, this.GetSize());
    }
}
