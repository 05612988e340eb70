/*
 * Builds a record with tag 520 and a fixed 16-byte body, then fills the body from a BorderStyles
 * value and a start/end pair, each cut to 16 bits in BitConverter's machine byte order.
 */
using System;

internal sealed class RowFormatRecord : TaggedBlock
{
    internal RowFormatRecord()
    {
        SetTag((short)520);
        SetSize((short)16);
        base.Data = new byte[16];
    }
    internal void WriteRowFormat(BorderStyles format, int start, int end)
    {
        Array.Copy(BitConverter.GetBytes((ushort)format.yyf), 0, Data, 0, 2);
        Array.Copy(BitConverter.GetBytes((ushort)start), 0, Data, 2, 2);
        Array.Copy(BitConverter.GetBytes((ushort)end), 0, Data, 4, 2);
        Array.Copy(BitConverter.GetBytes((ushort)format.yyj), 0, Data, 6, 2);
        Data[12] = format.yyg;
        Data[13] = 1;
        Data[14] = (byte)format.yyi;
        // Joins the high nibble of yyh with bits 8 to 11 of yyi; for example, yyh 0x3A and yyi
        // 0x234 give 0x32. Bytes 8 to 11 stay zero.
        Data[15] = (byte)(((format.yyh & 0xF0) | ((format.yyi >> 8) & 15)) & 0xFF);
    }
}
