/*
 * Reads and writes a fixed record made of a PackedHeader3, then a 32-bit offset, then a 32-bit
 * data length. The header is checked right after it is read, so a mismatched record fails with
 * FormatException before the offset or length is read.
 */
using System.IO;
using System;


internal class RecordHeaderReader : BinaryRecord10
{
    #region members

    private long offset, dataLength;

    private PackedHeader3 header = new PackedHeader3();

    #endregion

    #region constructors

    public RecordHeaderReader()
    {
    }

    #endregion

    #region methods

    /// <summary>
    /// The Header for this entry.
    /// </summary>
    public PackedHeader3 GetHeader()
    {
        return this.header;
    }
    public void SetHeader(PackedHeader3 value)
    {
        this.header = value;
    }
    /// <summary>
    /// The offset read after the header.
    /// </summary>
    public long GetOffset()
    {
        return this.offset;
    }
    public void SetOffset(long value)
    {
        this.offset = value;
    }
    /// <summary>
    /// The data length read after the offset.
    /// </summary>
    public long GetDataLength()
    {
        return this.dataLength;
    }
    public void SetDataLength(long value)
    {
        this.dataLength = value;
    }
    protected virtual void ValidateHeader()
    {
        // Four fields must hold fixed values: low 0, high 61460, mid 0 and extra 8. Every failed
        // check throws the same message, and derived classes can override this method to accept
        // other values.
        if (this.GetHeader().GetLow() != 0)
            throw new FormatException(StringDecoder2.GetString(1579471901));
        if (this.GetHeader().GetHigh() != 61460)
            throw new FormatException(StringDecoder2.GetString(1579471901));
        if (this.GetHeader().GetMid() != 0)
            throw new FormatException(StringDecoder2.GetString(1579471901));
        if (this.GetHeader().GetExtra() != 8)
            throw new FormatException(StringDecoder2.GetString(1579471901));
    }
    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        this.GetHeader().ReadFrom(reader);
        this.ValidateHeader();
        // read the additional trailer
        this.SetOffset(BinaryHelper.ReadUInt32(reader));
        this.SetDataLength(BinaryHelper.ReadUInt32(reader));
    }
    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        this.GetHeader().WriteTo(writer);
        BinaryHelper.WriteInt32(writer, this.GetOffset());
        BinaryHelper.WriteInt32(writer, this.GetDataLength());
    }

    #endregion
}
