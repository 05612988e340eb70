/*
 * Parses a ten-byte header: a version byte that must be 3, followed by three big-endian 24-bit
 * values. Offsets that don't fit the buffer are rejected.
 */
using System;

internal sealed class RecordHeader
{
    public byte Version;

    public int StartOffset;

    public int EndOffset;

    public int TotalLength;

    public RecordHeader(byte[] buf)
    {
        Version = buf[0];
        if (Version != 3)
        {
            throw new InvalidOperationException(StringDecoder.GetString(1905221223));
        }
        // Example: the bytes 00 01 00 give 256. Each value lies between 0 and 16777215, and a
        // buffer shorter than ten bytes throws IndexOutOfRangeException.
        StartOffset = (buf[1] << 16) | (buf[2] << 8) | buf[3];
        EndOffset = (buf[4] << 16) | (buf[5] << 8) | buf[6];
        TotalLength = (buf[7] << 16) | (buf[8] << 8) | buf[9];
        // Together with the next check, this requires EndOffset ≤ TotalLength ≤ buf.Length.
        if (EndOffset > TotalLength)
        {
            throw new InvalidOperationException(StringDecoder.GetString(1905221279));
        }

        if (TotalLength > buf.Length)
        {
            throw new InvalidOperationException(StringDecoder.GetString(1905221364));
        }
    }
}
