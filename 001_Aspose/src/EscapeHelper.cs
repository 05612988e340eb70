/*
 * Provides small string and stream helpers: a test against one fixed string, a regex pass that
 * turns captured numbers into characters, a substring replacement, UTF-8 as the encoding, and a
 * record-by-record stream copy. UnescapeStream drives the copy by reading each 2-byte record type
 * and passing the reader to SkipRecordBody or CopyRecord. Those helpers read the length and then
 * either blank or copy the body.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class EscapeHelper
{

    public EscapeHelper() { }

    static Regex unicodeEscape = new Regex(StringTable.xjd(-301381804));

    internal static bool IsDefaultValue(string c)
    {
        return c.Equals(StringTable.xjd(-301338789));
    }

    /// <summary>
    /// Group 1 of each match is parsed as a decimal integer and cast to a char. String.Replace then
    /// swaps every occurrence of that match text, so repeats of the same sequence are handled in
    /// one step.
    /// </summary>
    internal static string UnescapeUnicode(string c)
    {
        foreach (Match match in unicodeEscape.Matches(c))
        {
            int charValue = Convert.ToInt32(match.Groups[1].Value);
            char value = (char)charValue;

            c = c.Replace(match.Value, value.ToString());
        }
        return c;
    }

    internal static string NormalizeSeparators(string c)
    {
        return c.Replace(StringTable.xjd(-301358165), StringTable.xjd(-301382472));
    }

    /// <summary>
    /// Records are a 2-byte type, a 2-byte length and a body. The first type-92 record keeps its
    /// type and length fields but its body is written as zero bytes. Later ones are copied whole.
    /// </summary>
    internal static MemoryStream UnescapeStream(MemoryStream c)
    {
        MemoryStream result = new MemoryStream();
        BinaryStreamReader reader = new BinaryStreamReader(c);
        byte[] header = new byte[2];
        bool skipped = false;
        while (true)
        {
            // The type is read into header, which the helpers write out unchanged. The end flag is
            // checked after the read, so the loop stops once a read finds no more data.
            ushort num = reader.ReadUInt16(header);
            if (reader.endOfStream)
            {
                break;
            }
            if (!skipped && num == 92)
            {
                SkipRecordBody(header, reader, result);
                skipped = true;
            }
            else
            {
                CopyRecord(header, reader, result);
            }
        }
        // The stream is rewound so callers read the rebuilt stream from its start.
        result.Position = 0;
        return result;
    }

    static void SkipRecordBody(byte[] c, BinaryStreamReader e, MemoryStream g)
    {
        g.Write(c, 0, c.Length);
        byte[] lengthBytes = new byte[2];
        ushort num = e.ReadUInt16(lengthBytes);
        g.Write(lengthBytes, 0, lengthBytes.Length);
        // The reader moves past the body without reading it, and num zero bytes are written in its
        // place, so the output keeps the same length and offsets.
        e.SeekRelative(num);
        g.Write(new byte[num], 0, num);
    }

    static void CopyRecord(byte[] c, BinaryStreamReader e, MemoryStream g)
    {
        g.Write(c, 0, c.Length);
        byte[] lengthBytes = new byte[2];
        ushort num = e.ReadUInt16(lengthBytes);
        g.Write(lengthBytes, 0, lengthBytes.Length);
        // A zero-length record writes only its type and length.
        if (num != 0)
        {
            byte[] body = new byte[(int)num];
            e.ReadBytes(body);
            g.Write(body, 0, body.Length);
        }
    }

    internal static Encoding GetEncoding()
    {
        return Encoding.UTF8;
    }
}
