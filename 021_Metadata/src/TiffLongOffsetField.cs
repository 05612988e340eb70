/*
 * Holds an offset field whose width follows the record's flags: flags of zero mean a 16-bit value,
 * and any other flags mean a 32-bit value. GetDataEnd runs the base step, seeks back to the data
 * start and rereads the offset. WriteContent then writes the offset back with the same width.
 */
using System.IO;

internal sealed class TiffLongOffsetField : StreamRecord
{
    #region  Fields 
    private uint offset;
    #endregion
    #region  Properties 
    public uint ReadOffset()
    {
        return offset;
    }

    private void SetOffset(uint value)
    {
        offset = value;
    }
    #endregion
    #region  Methods 
    protected override void GetDataEnd()
    {
        base.GetDataEnd();
        GetStream().Seek(GetDataStart(), SeekOrigin.Begin);
        if (GetFlags() == 0)
        {
            SetOffset((uint)GetCodec().ReadUInt16(GetStream(), 2));
            return;
        }
        SetOffset(GetCodec().ReadUInt32(GetStream(), 4));
    }

    protected override void WriteContent(Stream stream)
    {
        if (GetFlags() == 0)
        {
            BinaryStreamCodec codec = GetCodec();
            codec.WriteUInt16(stream, (ushort)ReadOffset());
            return;
        }
        GetCodec().WriteUInt32(stream, ReadOffset());
    }
    #endregion
}
