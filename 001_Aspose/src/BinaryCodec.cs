/*
 * Converts bools and 32-bit unsigned integers to and from byte arrays, checking the length before
 * decoding: a bool needs exactly 1 byte and a uint exactly 4, or an InvalidOperationException
 * reports the actual length.
 */
using System;
internal static class BinaryCodec
{
    internal static bool DecodeBool(byte[] c)
    {
        if (c.Length != 1)
        {
            throw new System.InvalidOperationException(StringTable.xjd(-301786717) + c.Length);
        }

        byte g = c[0];
        // Bytes 2 to 255 are rejected, so only 0 and 1 decode.
        if (g > 1)
        {
            throw new InvalidOperationException(StringTable.xjd(-301786653) + g);
        }

        return Convert.ToBoolean(g);
    }

    internal static byte[] EncodeBool(bool c)
    {
        return new byte[] { Convert.ToByte(c) };
    }

    internal static uint DecodeUInt32(byte[] c)
    {
        if (c.Length != 4)
        {
            throw new InvalidOperationException(StringTable.xjd(-301786832) + c.Length);
        }

        return ByteConverter2.bujm(c);
    }

    internal static byte[] EncodeUInt32(uint c)
    {
        return ByteConverter2.bujj(c);
    }
}
