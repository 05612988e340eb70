/*
 * Byte array helpers that strip or restore leading zero bytes, plus a pass-through that runs a
 * ByteTransform over data.
 */
using System;

internal sealed class ByteArrayUtil
{
    public static byte[] TrimLeadingZeros(byte[] data)
    {
        int index = 0;
        while (data[index++] == 0 && index < data.Length)
        {
        }
        // Undoes the post-increment past the first nonzero byte: [0,0,5] leaves index 2 and yields
        // [5]; an all-zero array keeps its last 0.
        index--;
        if (index > 0)
        {
            byte[] trimmed = new byte[data.Length - index];
            Buffer.BlockCopy(data, index, trimmed, 0, trimmed.Length);
            return trimmed;
        }
        return data;
    }

    public static byte[] PadLeft(byte[] data, int length)
    {
        byte[] padded = new byte[length];
        // Right-aligns the input, so [1,2] padded to 4 gives [0,0,1,2].
        Buffer.BlockCopy(data, 0, padded, padded.Length - data.Length, data.Length);
        return padded;
    }

    public static byte[] Transform(ByteTransform transform, byte[] data)
    {
        return transform.Process(data);
    }
}
