/*
 * Strips leading zero bytes from an array, left-pads an array with zeros to a fixed length, and
 * passes data through a KeyedTransform.
 */
using System;

internal sealed class ByteArrayUtil2
{
    public static byte[] TrimLeadingZeros(byte[] data)
    {
        int index = 0;
        byte[] buffer;
        int position;
        do
        {
            buffer = data;
            position = index;
            index = position + 1;
        }
        while ((buffer[position] == 0) && (index < data.Length));
        // The loop steps one past the first non-zero byte, so this undoes that and gives the count
        // of leading zeros; an all-zero array keeps its last byte, e.g. {0,0} becomes {0}.
        index--;
        if (index > 0)
        {
            byte[] dst = new byte[data.Length - index];
            Buffer.BlockCopy(data, index, dst, 0, dst.Length);
            return dst;
        }
        return data;
    }

    public static byte[] PadToLength(byte[] data, int length)
    {
        byte[] dst = new byte[length];
        // The data lands at the end with zeros in front, so its length must not exceed length.
        Buffer.BlockCopy(data, 0, dst, dst.Length - data.Length, data.Length);
        return dst;
    }

    public static byte[] Transform(KeyedTransform transform, byte[] data) => 
        transform.Transform(data);
}
