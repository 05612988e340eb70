/*
 * Binary record holding a timestamp, a header, a payload range, a size and a two-part version.
 * ReadContent and WriteContent handle the fields in the same order, and the stored layout depends
 * on that order, so any change must be made to both.
 */
using System.IO;

internal sealed class VersionedRecord3 : BinaryRecord10
{
    private long timestamp;

    /// <summary>
    /// Created with the record and exposed read-only, so reading fills these same objects rather
    /// than replacing them.
    /// </summary>
    private ParseStateRecord header = new ParseStateRecord();

    private IndexRange2 payload = new IndexRange2();

    private long size;

    private short versionMajor;

    private short versionMinor;

    public long Timestamp
    {
        get { return timestamp; }
        set { timestamp = value; }
    }

    internal ParseStateRecord Header
    {
        get { return header; }
    }

    internal IndexRange2 Payload
    {
        get { return payload; }
    }

    public long Size
    {
        get { return size; }
        set { size = value; }
    }

    public short VersionMajor
    {
        get { return versionMajor; }
        set { versionMajor = value; }
    }

    public short VersionMinor
    {
        get { return versionMinor; }
        set { versionMinor = value; }
    }

    protected override void ReadContent(BinaryReader reader)
    {
        // Values read through the UInt32 and UInt8 helpers are widened into long and short fields.
        Timestamp = BinaryHelper.ReadUInt32(reader);
        Header.ReadFrom(reader);
        Payload.ReadFrom(reader);
        Size = BinaryHelper.ReadUInt32(reader);
        VersionMajor = BinaryHelper.ReadUInt8(reader);
        VersionMinor = BinaryHelper.ReadUInt8(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        BinaryHelper.WriteInt32(writer, Timestamp);
        Header.WriteTo(writer);
        Payload.WriteTo(writer);
        BinaryHelper.WriteInt32(writer, Size);
        BinaryHelper.WriteByte(writer, VersionMajor);
        BinaryHelper.WriteByte(writer, VersionMinor);
    }
}
