/*
 * Converts between bytes and text and searches byte arrays. The two converters map each byte to
 * the char with the same code and back, so any byte data survives a round trip. ContainsPattern
 * and ContainsSequence both leave the element-by-element comparison to MatchesAt.
 */
using System;
using System.Text;

internal sealed class BinaryHelpers
{
    public static string CleanAsciiText(byte[] data)
    {
        // Encoding.ASCII turns each byte above 127 into a question mark before the three
        // replacements run.
        string input = Encoding.ASCII.GetString(data);

        input = input.Replace(StringDecoder2.GetString(1580726296), StringDecoder2.GetString(1580473106));
        input = System.Text.RegularExpressions.Regex.Replace(input, StringDecoder2.GetString(1580473125), StringDecoder2.GetString(1580694430));
        input = System.Text.RegularExpressions.Regex.Replace(input, StringDecoder2.GetString(1580473136), StringDecoder2.GetString(1580694430));
        return input;
    }

    public static string BytesToString(byte[] data)
    {
        int i;

        char[] chars = new char[data.Length];

        for (i = 0; i < data.Length; i++)
        {
            // No encoding is applied, so byte 0xE9 becomes char U+00E9 and the output length
            // equals the input length.
            chars[i] = (char)data[i];
        }

        return new string(chars);
    }

    public static byte[] StringToBytes(string text)
    {
        int i;

        byte[] bytes = new byte[text.Length];

        for (i = 0; i < text.Length; i++)
        {
            // In the default unchecked context the cast keeps only the low eight bits, so U+0141
            // becomes 0x41.
            bytes[i] = (byte)text[i];
        }

        return bytes;
    }

    public static bool ContainsPattern(byte[] data, byte[] pattern)
    {
        // With unequal lengths rejected here, only i = 0 can succeed below, so this tests
        // whole-array equality; two empty arrays give false because the loop never runs.
        if (data.Length != pattern.Length)
        {
            return false;
        }

        for (int i = 0; i < data.Length; i++)
        {
            if (MatchesAt(data, i, pattern))
            {
                return true;
            }
        }

        return false;
    }

    public static bool ContainsSequence(byte[] data, byte[] pattern)
    {
        // An empty pattern matches at offset 0 of any non-empty array, and empty data always gives
        // false.
        for (int i = 0; i < data.Length; i++)
        {
            if (MatchesAt(data, i, pattern))
            {
                return true;
            }
        }

        return false;
    }

    public static bool MatchesAt(byte[] data, int offset, byte[] pattern)
    {
        if (offset + pattern.Length > data.Length)
        {
            return false;
        }

        for (int i = offset; i < offset + pattern.Length; i++)
        {
            if (data[i] != pattern[i - offset])
            {
                return false;
            }
        }

        return true;
    }
}
