using System;

internal sealed class ByteArrays
{
    /// <summary>
    /// Strips leading zero bytes; an all-zero array keeps its last byte. Example: {0,0,5,7} gives
    /// {5,7}, {0,0} gives {0}. Empty input throws at the first read.
    /// </summary>
    public static byte[] TrimLeadingZeros(byte[] data)
    {
        var index = 0;
        while (true)
        {
            var current = index;
            index++;

            if (data[current] != 0)
            {
                break;
            }

            if (index < data.Length)
            {
                continue;
            }

            break;
        }

        // The loop has stepped one past the first non-zero byte (or past the end), so index is
        // moved back to the count of bytes to drop.
        --index;
        if (index > 0)
        {
            var trimmed = new byte[data.Length - index];
            Buffer.BlockCopy(data, index, trimmed, 0, trimmed.Length);
            return trimmed;
        }

        // Returns the same array, not a copy, when nothing is trimmed.
        return data;
    }

    /// <summary>
    /// Copies data to the right end of a zeroed array of the given length; throws if data is longer
    /// than length. Example: {5,7} at length 4 gives {0,0,5,7}.
    /// </summary>
    public static byte[] PadLeft(byte[] data, int length)
    {
        var array = new byte[length];
        Buffer.BlockCopy(data, 0, array, array.Length - data.Length, data.Length);
        return array;
    }

    public static byte[] ApplyTransform(BlockTransformer transformer, byte[] data)
    {
        return transformer.Transform(data);
    }
}
