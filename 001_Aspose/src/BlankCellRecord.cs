/*
 * Writes a short record header made of marker bytes followed by one or two integers.
 */
using System.IO;

internal sealed class BlankCellRecord : RecordBase
{
    internal BlankCellRecord()
    {
    }

    /// <summary>
    /// When self is set, two marker bytes are followed by length and then len; otherwise different
    /// marker bytes are followed by len alone. max counts the bytes filled, so only that part of
    /// the buffer reaches the stream.
    /// </summary>
    internal static void WriteHeaderRecord(Stream stream, bool self, int length, int len)
    {
        int max = 2;
        byte[] gbuf;
        if (self)
        {
            gbuf = new byte[10];
            gbuf[0] = 1;
            gbuf[1] = 8;
            max += ValueConverter.WriteInt32(gbuf, max, length);
        }
        else
        {
            gbuf = new byte[6];
            gbuf[0] = 12;
            gbuf[1] = 4;
        }
        max += ValueConverter.WriteInt32(gbuf, max, len);
        stream.Write(gbuf, 0, max);
    }
}
