/*
 * Decodes Ascii85 text into bytes: Decode reads characters '!'..'u' as base-85 digits, gathers
 * five into one 32-bit number and passes it to WriteTuple, which emits it as big-endian bytes and
 * writes fewer for a short final group.
 */
using System;
using System.IO;

internal static class Ascii85Decoder
{
    /// <summary>
    /// Place values 85^4 down to 85^0, indexed by the character's position within its group.
    /// </summary>
    private static readonly uint[] Pow85 = new uint[] { 52200625u, 614125u, 7225u, 85u, 1u };

    public static byte[] Decode(string text)
    {
        if (text == null)
        {
            throw new Exception();
        }

        using (var stream = new MemoryStream(text.Length * 4 / 5))
        {
            var count = 0;
            var tuple = 0u;
            foreach (var symbol in text)
            {
                // 'z' counts as four zero bytes only at a group boundary; inside a group it fails
                // the range check below, because 'z' lies above 'u'.
                if (symbol == 'z' && count == 0)
                {
                    WriteTuple(stream, tuple, 0);
                }
                else
                {
                    // Any character outside '!'..'u', whitespace included, is rejected.
                    if (symbol < '!' || symbol > 'u')
                    {
                        throw new Exception();
                    }

                    // checked also covers the cast, so a group above uint.MaxValue throws
                    // OverflowException; a leading 'u' already gives 84 * 52200625, which is too
                    // large.
                    tuple = checked(tuple + (uint)((long)Pow85[count] * (symbol - 33)));
                    count++;
                    if (count == 5)
                    {
                        WriteTuple(stream, tuple, 0);
                        count = 0;
                        tuple = 0u;
                    }
                }
            }

            // One leftover character cannot encode a whole byte, so it is an error.
            if (count == 1)
            {
                throw new Exception();
            }

            if (count > 1)
            {
                // Missing digits are filled with 84, the top digit. With three characters, two
                // positions are padded, skipped is 2, and two of the four bytes are written.
                for (var index = count; index < 5; index++)
                {
                    tuple = checked(tuple + 84u * Pow85[index]);
                }
                WriteTuple(stream, tuple, 5 - count);
            }

            return stream.ToArray();
        }
    }

    /// <summary>
    /// Writes the most significant byte first and stops after 4 - skipped bytes, so skipped must be
    /// 0 to 3.
    /// </summary>
    private static void WriteTuple(Stream stream, uint tuple, int skipped)
    {
        stream.WriteByte((byte)(tuple >> 24));
        if (skipped == 3)
        {
            return;
        }
        stream.WriteByte((byte)(tuple >> 16));
        if (skipped == 2)
        {
            return;
        }
        stream.WriteByte((byte)(tuple >> 8));
        if (skipped == 1)
        {
            return;
        }
        stream.WriteByte((byte)tuple);
    }
}
