/*
 * Decodes Ascii85 text into bytes. Every five characters from '!' to 'u' form a base-85 number
 * that becomes four big-endian bytes. A 'z' at a group boundary stands for four zero bytes, and a
 * final group of two to four characters is padded and shortened. Any other character, whitespace
 * included, throws, and so does a lone leftover character.
 */
using System;
using System.IO;

internal static class Ascii85Codec
{
    /// <summary>
    /// Place values 85^4 down to 85^0, indexed by a character's position within its group of five.
    /// </summary>
    private static readonly uint[] Powers = new uint[] { 52200625u, 614125u, 7225u, 85u, 1u };

    public static byte[] Decode(string text)
    {
        if (text == null)
        {
            throw new Exception();
        }

        int count;
        uint value;
        using (MemoryStream output = new MemoryStream(text.Length * 4 / 5))
        {
            count = 0;
            value = 0u;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                // 'z' counts only at a group start, where value is still zero. Inside a group it
                // fails the range check below.
                if (ch == 'z' && count == 0)
                {
                    WriteTuple(output, value, 0);
                }
                else
                {
                    if (ch < '!' || ch > 'u')
                    {
                        throw new Exception();
                    }

                    // checked makes a group above uint.MaxValue throw OverflowException; five 'u'
                    // characters give 85^5 - 1, which is too large.
                    value = checked(value + (uint)((long)Powers[count] * (ch - '!')));
                    count++;
                    if (count == 5)
                    {
                        WriteTuple(output, value, 0);
                        count = 0;
                        value = 0u;
                    }
                }
            }

            if (count == 1)
            {
                throw new Exception();
            }

            // A short group is padded with 'u' (84) and yields count - 1 bytes. Three trailing
            // characters give skip 2, so two bytes are written.
            if (count > 1)
            {
                for (int i = count; i < 5; i++)
                {
                    value = checked(value + 84u * Powers[i]);
                }
                WriteTuple(output, value, 5 - count);
            }

            return output.ToArray();
        }
    }

    private static void WriteTuple(Stream stream, uint value, int skip)
    {
        stream.WriteByte((byte)(value >> 24));
        if (skip == 3)
        {
            return;
        }
        stream.WriteByte((byte)(value >> 16));
        if (skip == 2)
        {
            return;
        }
        stream.WriteByte((byte)(value >> 8));
        if (skip == 1)
        {
            return;
        }
        stream.WriteByte((byte)value);
    }
}
