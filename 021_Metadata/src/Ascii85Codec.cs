/*
 * Decodes Ascii85 text into bytes: DecodeAscii85 folds each five-character group into a 32-bit
 * value and WriteBytes emits it big-endian, dropping trailing bytes for a short final group.
 */
using System;
using System.IO;
internal static class Ascii85Codec
{
    /// <summary>
    /// Place values 85^4 down to 1, indexed by a character's position within its group.
    /// </summary>
    private static readonly uint[] Powers = new uint[5] { 52200625u, 614125u, 7225u, 85u, 1u };
    public static byte[] DecodeAscii85(string s)
    {
        int num = 0;
        uint num2 = 0u;
        if (s == null)
        {
            throw new Exception();
        }
        using MemoryStream memoryStream = new MemoryStream(s.Length * 4 / 5);
        int num3 = s.Length - 1;
        int i = 0;
        while (true)
        {
            if (i > num3)
            {
                // A lone leftover character is rejected; two to four are padded with 'u' (84) and
                // yield one byte fewer than characters, so three characters give two bytes.
                if (num == 1)
                {
                    throw new Exception();
                }
                if (num > 1)
                {
                    for (int j = num; j < 5; j++)
                    {
                        num2 = checked(num2 + Powers[j] * 84u);
                    }
                    WriteBytes(memoryStream, num2, 5 - num);
                }
                return memoryStream.ToArray();
            }
            char c = s[i];
            // 'z' means four zero bytes only at a group start, where num2 is still zero; elsewhere
            // it falls through and fails the range check.
            if (c == 'z' && num == 0)
            {
                WriteBytes(memoryStream, num2, 0);
            }
            else
            {
                // Any other character outside '!'..'u', whitespace included, leaves the loop and
                // reaches the final throw.
                if (c < '!' || c > 'u')
                {
                    break;
                }
                num2 = checked(num2 + Powers[num] * (c - 33u));
                num++;
                if (num == 5)
                {
                    WriteBytes(memoryStream, num2, 0);
                    num = 0;
                    num2 = 0u;
                }
            }
            i++;
        }
        throw new Exception();
    }
    /// <summary>
    /// bytes counts low-order bytes to drop: 0 writes all four, 3 writes only the top byte.
    /// </summary>
    private static void WriteBytes(Stream s, uint v, int bytes)
    {
        s.WriteByte((byte)(v >> 24));
        if (bytes != 3)
        {
            s.WriteByte((byte)(v >> 16));
            if (bytes != 2)
            {
                s.WriteByte((byte)(v >> 8));
                if (bytes != 1)
                {
                    s.WriteByte((byte)v);
                }
            }
        }
    }
}
