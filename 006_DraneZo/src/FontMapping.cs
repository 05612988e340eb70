/*
 * Holds a font's names, encoding, a ToUnicodeMap and a character-to-character map. Clone copies
 * the scalar fields, builds a new ToUnicodeMap from Metrics and copies the pairs into a fresh
 * dictionary, so the clone's CharMap can change without touching the source. ParseEntries fills
 * CharMap from a bracketed list in a content stream: numbers set the current code, and each glyph
 * name is mapped through CharTables.NameCharLookup.
 */
using System;
using System.Collections.Generic;

[Serializable]
internal sealed class FontMapping
{
    public string PrimaryName;

    public string SecondaryName;

    public ToUnicodeMap Metrics;

    public CMapKind Encoding;

    public readonly Dictionary<char, char> CharMap = new Dictionary<char, char>();

    public FontMapping()
    {
    }

    public FontMapping Clone()
    {
        FontMapping copy = new FontMapping();
        copy.PrimaryName = PrimaryName;
        copy.SecondaryName = SecondaryName;
        copy.Encoding = Encoding;
        copy.Metrics = new ToUnicodeMap(Metrics);
        foreach (KeyValuePair<char, char> pair in CharMap)
        {
            copy.CharMap.Add(pair.Key, pair.Value);
        }

        return copy;
    }

    public void ParseEntries(ContentStreamReader reader)
    {
        int pos = 0;
        // Moves to the first '[' (byte 91). The scan has no bound, so the stream must contain one.
        while (reader[pos] != 91)
        {
            pos++;
        }

        pos++;
        int code = 0;
        while (true)
        {
            if (ByteTextHelpers.IsWhitespace(reader[pos]))
            {
                pos++;
                continue;
            }

            if (reader[pos] == 93)
            {
                // At the closing ']' the apostrophe gets a default mapping to U+2019 unless the
                // list already mapped it.
                if (!CharMap.ContainsKey('\''))
                {
                    CharMap.Add('\'', '\u2019');
                }

                return;
            }

            // A number resets the code, and a name without one takes the next code. For example,
            // in "[32 space exclam]", space gets 32 and exclam gets 33.
            if (ByteTextHelpers.IsAsciiDigit(reader[pos]))
            {
                code = 0;
                while (ByteTextHelpers.IsAsciiDigit(reader[pos]))
                {
                    code *= 10;
                    code += reader[pos] - 48;
                    pos++;
                }
            }
            else
            {
                code++;
            }

            while (ByteTextHelpers.IsWhitespace(reader[pos]))
            {
                pos++;
            }

            int start = pos;
            while (!ByteTextHelpers.IsWhitespace(reader[pos]) && reader[pos] != 93)
            {
                pos++;
            }

            int end = pos;
            string glyphName = reader.GetAsciiString(start, end);
            try
            {
                // Names not in the lookup are skipped. A code mapped twice makes Add throw
                // ArgumentException, which is not caught here.
                CharMap.Add((char)code, CharTables.NameCharLookup[glyphName]);
            }
            catch (KeyNotFoundException)
            {
            }
        }
    }
}
