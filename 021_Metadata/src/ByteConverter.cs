/*
 * Turns big-endian byte arrays into numbers. ReadDouble reinterprets 4 or 8 bytes as a float or a
 * double, while ReadLong and ReadULong fold their bytes into an integer with the most significant
 * byte first.
 */
using System;

internal static class ByteConverter
{
    public static double ReadDouble(byte[] bytes)
    {
        // reverse bytes order if necessary
        if (BitConverter.IsLittleEndian)
        {
            // The copy leaves the caller's array unchanged while the bytes are reversed into host
            // order, because BitConverter reads in the machine's own byte order.
            byte[] reordered = new byte[bytes.Length];
            Array.Copy(bytes, reordered, bytes.Length);
            Array.Reverse(reordered);
            bytes = reordered;
        }

        // Return double value
        if (bytes.Length == 4)
        {
            return BitConverter.ToSingle(bytes, 0);
        }
        else if (bytes.Length == 8)
        {
            return BitConverter.ToDouble(bytes, 0);
        }
        else
        {
            throw new ArgumentOutOfRangeException(StringTable.GetTagName(-510349351), StringTable.GetTagName(-510349402));
        }
    }

    public static long ReadLong(byte[] bytes)
    {
        if (bytes.Length == 0) return 0;

        long bigInteger = 0;
        // The first byte lands highest: for {0x01, 0x02} the shift starts at 8, giving 0x0100 |
        // 0x02 = 258.
        int shiftAmount = 8 * (bytes.Length - 1);

        for (int index = 0; index < bytes.Length; index++)
        {
            bigInteger |= ((long)bytes[index]) << shiftAmount;
            shiftAmount -= 8;
        }
        return bigInteger;
    }

    public static ulong ReadULong(byte[] bytes)
    {
        // An empty array also yields 0 here, because the loop body never runs.
        if (bytes == null) return 0;

        ulong bigInteger = 0;
        int shiftAmount = 8 * (bytes.Length - 1);

        for (int index = 0; index < bytes.Length; index++)
        {
            bigInteger |= ((ulong)bytes[index]) << shiftAmount;
            shiftAmount -= 8;
        }
        return bigInteger;
    }
}
