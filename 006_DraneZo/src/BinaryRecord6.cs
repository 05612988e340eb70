/*
 * Reads and writes one fixed-layout binary record: two signed 16-bit values, two 16-bit values
 * widened to int, a 10-byte gap, four BorderSpec2 blocks and a 4-byte gap. ReadContent and
 * WriteContent override hooks of BinaryRecord10 and must keep the same field order, or records
 * written here will not read back.
 */
using System.IO;

internal sealed class BinaryRecord6 : BinaryRecord10
{
    private short kind;

    private short level;

    private int offset;

    private int length;

    /// <summary>
    /// The four blocks start as fresh instances so ReadContent can fill them in place; setting one
    /// to null makes the next read or write throw.
    /// </summary>
    private BorderSpec2 header = new BorderSpec2();

    private BorderSpec2 body = new BorderSpec2();

    private BorderSpec2 footer = new BorderSpec2();

    private BorderSpec2 trailer = new BorderSpec2();

    internal short GetKind()
    {
        return this.kind;
    }

    internal void SetKind(short value)
    {
        this.kind = value;
    }

    internal short GetLevel()
    {
        return this.level;
    }

    internal void SetLevel(short value)
    {
        this.level = value;
    }

    internal int GetOffset()
    {
        return this.offset;
    }

    internal void SetOffset(int value)
    {
        this.offset = value;
    }

    internal int GetLength()
    {
        return this.length;
    }

    internal void SetLength(int value)
    {
        this.length = value;
    }

    internal BorderSpec2 GetHeader()
    {
        return this.header;
    }

    internal void SetHeader(BorderSpec2 value)
    {
        this.header = value;
    }

    internal BorderSpec2 GetBody()
    {
        return this.body;
    }

    internal void SetBody(BorderSpec2 value)
    {
        this.body = value;
    }

    internal BorderSpec2 GetFooter()
    {
        return this.footer;
    }

    internal void SetFooter(BorderSpec2 value)
    {
        this.footer = value;
    }

    internal BorderSpec2 GetTrailer()
    {
        return this.trailer;
    }

    internal void SetTrailer(BorderSpec2 value)
    {
        this.trailer = value;
    }

    protected override void ReadContent(BinaryReader dataReader)
    {
        this.SetKind(dataReader.ReadInt16());
        this.SetLevel(dataReader.ReadInt16());
        // Offset and length go through BinaryHelper rather than the reader's own methods and are
        // kept as int.
        this.SetOffset(BinaryHelper.ReadUInt16(dataReader));
        this.SetLength(BinaryHelper.ReadUInt16(dataReader));
        // The 10 bytes after the four leading values are skipped, not stored, so their content is
        // lost; WriteContent emits zeros in their place.
        dataReader.ReadBytes(10);
        this.GetHeader().ReadFrom(dataReader);
        this.GetBody().ReadFrom(dataReader);
        this.GetFooter().ReadFrom(dataReader);
        this.GetTrailer().ReadFrom(dataReader);
        // Consumes the closing 4 bytes so the reader ends past the whole record.
        dataReader.ReadBytes(4);
    }

    protected override void WriteContent(BinaryWriter usermodeDataWriter)
    {
        usermodeDataWriter.Write(this.GetKind());
        usermodeDataWriter.Write(this.GetLevel());
        BinaryHelper.WriteInt16(usermodeDataWriter, this.GetOffset());
        BinaryHelper.WriteInt16(usermodeDataWriter, this.GetLength());

        usermodeDataWriter.Write(new byte[10]);
        GetHeader().WriteTo(usermodeDataWriter);
        GetBody().WriteTo(usermodeDataWriter);
        GetFooter().WriteTo(usermodeDataWriter);
        GetTrailer().WriteTo(usermodeDataWriter);
        usermodeDataWriter.Write(new byte[4]);
    }
}
