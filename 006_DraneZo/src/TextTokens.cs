/// <summary>
/// Classifies bytes and characters for a tokenizer whose delimiters are those in IsTokenEnd, and
/// scans byte arrays for name and operand tokens, hex characters and ASCII text.
/// ReadStartXrefOffset reads a file to find the value after a StartXref marker, and IsLikelyUtf8
/// estimates whether a string's characters look like UTF-8 bytes. The scanners walk forward without
/// bounds checks, so the data must hold a closing delimiter.
/// </summary>
internal static class TextTokens
{
    public static bool IsWhiteSpace(byte value)
    {
        if (value == 32)
        {
            return true;
        }
        // (value & 248) == 8 only for 8..15: outside that band only 0 and 32 count; inside it 9,
        // 10, 12 and 13 count, but 8, 11, 14 and 15 do not.
        if ((value & 248) != 8)
        {
            return value == 0;
        }
        if (value == 13 || value == 10 || value == 9)
        {
            return true;
        }
        return value == 12;
    }

    public static bool IsWhiteSpace(char value)
    {
        if (value == ' ')
        {
            return true;
        }
        if ((value & 248) != 8)
        {
            return value == '\0';
        }
        if (value == '\r' || value == '\n' || value == '\t')
        {
            return true;
        }
        return value == 12;
    }

    public static bool IsTokenEnd(byte value)
    {
        // Delimiters are whitespace 0, 9, 10, 12, 13, 32 plus '/', '<', '>', '[', ']', '(', ')',
        // '{', '}'.
        if (value == 32 || value == 47 || value == 13 || value == 10 || value == 60 || value == 91)
        {
            return true;
        }
        if (value == 40 || value == 9 || value == 123 || value == 62 || value == 93 || value == 41 || value == 0 || value == 125)
        {
            return true;
        }
        return value == 12;
    }

    public static bool IsDecimalDigit(byte value)
    {
        if (value >= 58)
        {
            return false;
        }
        return value > 47;
    }

    /// <summary>
    /// Returns string.Empty for any non-null text; the loop only reads each character.
    /// </summary>
    public static string ClearText(string text)
    {
        for (int index = 0; index < text.Length; index++)
        {
            _ = text[index];
        }
        return string.Empty;
    }

    public static string DecodeAsciiRange(byte[] data, int start, int end)
    {
        System.Text.Encoding encoding = System.Text.Encoding.ASCII;
        return encoding.GetString(CopyRange(data, start, end));
    }

    /// <summary>
    /// end is exclusive: start 2, end 5 copies bytes 2, 3 and 4; end below start gives a negative
    /// length, which throws at allocation.
    /// </summary>
    public static byte[] CopyRange(byte[] data, int start, int end)
    {
        int length = end - start;
        byte[] result = new byte[length];
        int source = start;
        for (int index = 0; index < length; index++)
        {
            result[index] = data[source];
            source++;
        }
        return result;
    }

    /// <summary>
    /// The first byte is always taken before delimiters are checked, so " /Type /Page" from 0
    /// yields "/Type".
    /// </summary>
    public static string ReadNameToken(byte[] data, int position)
    {
        while (IsWhiteSpace(data[position]))
        {
            position++;
        }
        int start = position;
        do
        {
            position++;
        }
        while (!IsTokenEnd(data[position]));
        return DecodeAsciiRange(data, start, position);
    }

    /// <summary>
    /// After whitespace, bytes are skipped until '[' or '/'. '[' copies up to but not including the
    /// next ']'; '/' copies the name with its slash up to the next delimiter.
    /// </summary>
    public static byte[] ReadOperandToken(byte[] data, int position)
    {
        while (IsWhiteSpace(data[position]))
        {
            position++;
        }
        int start;
        while (true)
        {
            if (data[position] == 91)
            {
                start = position;
                while (data[position] != 93)
                {
                    position++;
                }
                break;
            }
            if (data[position] == 47)
            {
                start = position;
                position++;
                while (!IsTokenEnd(data[position]))
                {
                    position++;
                }
                break;
            }
            position++;
        }
        return CopyRange(data, start, position);
    }

    /// <summary>
    /// Packs up to four hex digits into a char, stopping at '&gt;' in the third or fourth place:
    /// "004A" gives 0x4A, "4A&gt;" gives 0x4A00 &gt;&gt; 8 = 0x4A, "04A&gt;" gives 0x04A0 &gt;&gt;
    /// 4 = 0x4A.
    /// </summary>
    public static char DecodeHexChar(byte[] data, int position)
    {
        int result = HexDigitValue(data[position]) << 12;
        result += HexDigitValue(data[position + 1]) << 8;
        int digit = HexDigitValue(data[position + 2]);
        if (digit < 0)
        {
            return (char)(result >> 8);
        }
        result += digit << 4;
        digit = HexDigitValue(data[position + 3]);
        if (digit < 0)
        {
            return (char)(result >> 4);
        }
        result += digit;
        return (char)result;
    }

    public static int HexDigitValue(byte value)
    {
        if (value >= 48 && value <= 57)
        {
            return value - 48;
        }
        if (value >= 65 && value <= 70)
        {
            return value - 55;
        }
        if (value >= 97 && value <= 102)
        {
            return value - 87;
        }
        // -1 lets DecodeHexChar detect '>'; the char overload has no such case and throws on it.
        if (value == 62)
        {
            return -1;
        }
        throw new System.ArgumentException();
    }

    public static int HexDigitValue(char value)
    {
        if (value >= '0' && value <= '9')
        {
            return value - '0';
        }
        if (value >= 'A' && value <= 'F')
        {
            return value - 'A' + 10;
        }
        if (value >= 'a' && value <= 'f')
        {
            return value - 'a' + 10;
        }
        throw new System.ArgumentException();
    }

    public static void ReadStartXrefOffset(string path, out string value, out long valueEnd, out bool hasEndMarker)
    {
        System.Collections.Generic.Dictionary<ObjectReference, ObjectCache<long>> cache = null;
        using (System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        using (SeekableStreamReader reader = new SeekableStreamReader(stream, 2048, cache, 0L))
        {
            // -1 means no StartXref marker, and the out values become empty, 0 and false.
            long position = reader.eakr(0L, CodeTableKind.StartXref);
            if (position != -1L)
            {
                position += CodeTables2.CodeTable22Length;
                long start = position;
                while (!IsTokenEnd(reader[position]))
                {
                    position++;
                }
                value = reader.ealc(start, position);
                position++;
                // After one delimiter, bytes above 127 or '%' are skipped two at a time; valueEnd
                // is the byte before where this stops.
                while (reader[position] > 127 || reader[position] == 37)
                {
                    position += 2;
                }
                valueEnd = position - 1L;
                long endMarker = reader.eakr(0L, 1024L, CodeTableKind.EndOfFile);
                // True when the second eakr search, given 0 and 1024, finds an EndOfFile marker.
                hasEndMarker = !(endMarker == -1L);
                return;
            }
        }
        value = string.Empty;
        valueEnd = 0L;
        hasEndMarker = false;
    }

    /// <summary>
    /// Sorts each character by UTF-8 byte class: ASCII in slot 0, valid continuations after two-,
    /// three- and four-byte leads in slots 1 to 3, and stray continuations, bad follow bytes,
    /// values above 247 and control characters other than CR and LF in slot 6.
    /// </summary>
    public static bool IsLikelyUtf8(string text)
    {
        if (text.Length == 0)
        {
            return false;
        }
        char current;
        int[] counts = new int[7];
        int index, slot;
        for (index = 0; index < text.Length; index++)
        {
            current = text[index];
            if (current < ' ' && current != '\n' && current != '\r')
            {
                counts[6]++;
                continue;
            }
            if (current <= 127)
            {
                counts[0]++;
            }
            else if (current <= 191)
            {
                counts[6] += 1;
            }
            else if (current <= 223)
            {
                index++;
                // A sequence cut short at the end throws IndexOutOfRangeException from the
                // indexer, ending the scan with the counts so far.
                try
                {
                    current = text[index];
                }
                catch (System.IndexOutOfRangeException)
                {
                    break;
                }
                if (current >= 128 && current <= 191)
                {
                    counts[1]++;
                }
                else
                {
                    counts[6] += 1;
                }
            }
            else if (current <= 239)
            {
                try
                {
                    for (int offset = 1; offset <= 2; offset++)
                    {
                        current = text[index + offset];
                        if (current >= 128 && current <= 191)
                        {
                            counts[2]++;
                        }
                        else
                        {
                            counts[6]++;
                        }
                    }
                    index += 2;
                }
                catch (System.IndexOutOfRangeException)
                {
                    break;
                }
            }
            else if (current <= 247)
            {
                try
                {
                    for (int offset = 1; offset <= 3; offset++)
                    {
                        current = text[index + offset];
                        if (current >= 128 && current <= 191)
                        {
                            counts[3]++;
                        }
                        else
                        {
                            counts[6] += 1;
                        }
                    }
                    index += 3;
                }
                catch (System.IndexOutOfRangeException)
                {
                    break;
                }
            }
            else
            {
                counts[6] += 1;
            }
        }
        for (slot = 0; slot < 7; slot++)
        {
            counts[slot] = counts[slot] * 100 / text.Length;
        }
        if (counts[0] >= 70)
        {
            return true;
        }
        return false;
    }
}
