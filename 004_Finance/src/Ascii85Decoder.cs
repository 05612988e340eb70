/// <summary><b> internal</b> Ascii85 decoder</summary>
internal static class Ascii85Decoder
{
    private static readonly uint[] powersOf85 = new uint[] { 52200625u, 614125u, 7225u, 85u, 1u };

    /// <summary><b> internal</b>converts an Ascii85 text string to binary data</summary>
    /// <param name="s">
    /// <see cref="System.String" />
    /// </param>
    public static byte[] Decode(string s)
    {
        if (s == null)
        {
            throw new System.Exception();
        }

        byte[] retArr;
        using (var ms = new System.IO.MemoryStream(s.Length * 4 / 5))
        {
            int pos = 0;
            uint value = 0;
            foreach (var c in s)
            {
                // 'z' counts only at a group start, where value is already 0, so it writes four
                // zero bytes. Anywhere else it falls through and is rejected, because 'z' lies
                // above 'u'.
                if (c == 'z' && pos == 0)
                {
                    WriteValue(ms, value, 0);
                    continue;
                }

                // Whitespace and delimiters such as '~' lie outside '!'..'u' and throw.
                if (c < '!' || c > 'u')
                {
                    throw new System.Exception();
                }

                // checked turns a group worth more than 2^32-1, such as "uuuuu", into an
                // OverflowException.
                checked { value += powersOf85[pos] * (uint)(c - '!'); }
                pos++;

                if (pos == 5)
                {
                    WriteValue(ms, value, 0);
                    pos = 0;
                    value = 0;
                }
            }

            // A single leftover character cannot encode a byte. For 2 to 4 leftovers the group is
            // padded with 'u' (digit 84) and pos-1 bytes are written, so two characters give one
            // byte and four give three.
            switch (pos)
            {
                case 0:
                    break;

                case 1:
                    throw new System.Exception();

                default:
                    for (int i = pos; i < 5; i++)
                    {
                        checked { value += 84u * powersOf85[i]; }
                    }

                    WriteValue(ms, value, 5 - pos);
                    break;
            }

            retArr = ms.ToArray();
        }

        return retArr;
    }

    /// <summary>
    /// Writes value big-endian and drops bytesToSkip low bytes: 0x41424344 with a skip of 2 writes
    /// 0x41 0x42.
    /// </summary>
    private static void WriteValue(System.IO.Stream output, uint value, int bytesToSkip)
    {
        output.WriteByte((byte)(value >> 24));
        if (bytesToSkip == 3)
        {
            return;
        }

        output.WriteByte((byte)(value >> 16));
        if (bytesToSkip == 2)
        {
            return;
        }

        output.WriteByte((byte)(value >> 8));
        if (bytesToSkip == 1)
        {
            return;
        }

        output.WriteByte((byte)value);
    }
}
