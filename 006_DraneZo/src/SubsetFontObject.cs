/*
 * Writes a composite font object backed by a CharMapBuilder that maps characters to glyph indices.
 * Write emits the font dictionary, then the descendant font object, then the ToUnicode stream; the
 * dictionary refers to the other two by their formatted indices. WriteCharCodes and
 * WriteCharMapping turn text into glyph indices through the same map that BuildWidthArray, the
 * ToUnicode mappings and WriteFontData later read.
 */
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class SubsetFontObject : FontBase2
{
    private readonly DiagnosticsReport descendantFont;

    private readonly EntryWriter toUnicodeWriter;

    private readonly CharMapBuilder charMap;

    public SubsetFontObject(GenerationContext a, FontStyle b, ItemSettings c, FontKind3 d, ByteOrder2 e)
        : base(a, b, c, d)
    {
        descendantFont = new DiagnosticsReport(a, this);
        toUnicodeWriter = new EntryWriter(a);
        // Subset mode comes from flag 4 of the byte-order argument and also decides how charMap is
        // built.
        SetSubset(CollectionHelpers.HasFlag((int)e, 4));
        fontName = BuildBaseFontName();
        // The last argument is true only for a non-subset font when the PDF version setting is
        // Pdf15.
        charMap = new CharMapBuilder(c, IsSubset(), !IsSubset() && a.GetSettings().GetPdfVersion() == ColorModel.Pdf15);
        // Looks up 'A' once during construction and discards the result.
        charMap.GetGlyphIndex('A');
    }

    /// <summary>
    /// Writes the glyph index of every character whose index is zero or more. The result is true if
    /// any character's index is zero or negative: an index of 0 is written but still flags, and -1
    /// is skipped and flags.
    /// </summary>
    internal bool WriteCharCodes(string str, PdfWriter2 fontStringBuilder)
    {
        bool result = false;
        for (int i = 0; i < str.Length; i++)
        {
            char c = str[i];
            int glyphIndex = charMap.GetGlyphIndex(c);
            if (glyphIndex >= 0)
            {
                fontStringBuilder.WriteUnicodeChar(glyphIndex);
            }

            if (glyphIndex <= 0)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Follows the same index and flag rules as WriteCharCodes, but writes each index between two
    /// fixed strings. When widths is given, it also writes a width line: a fixed string for
    /// int.MinValue, otherwise the scaled difference between the character's glyph range end and
    /// widths[i], so widths must be at least as long as str.
    /// </summary>
    internal bool WriteCharMapping(string str, int[] widths, EntryWriter fontStringBuilder)
    {
        bool result = false;
        for (int i = 0; i < str.Length; i++)
        {
            char c = str[i];
            int glyphIndex = charMap.GetGlyphIndex(c);
            if (glyphIndex >= 0)
            {
                fontStringBuilder.WriteString(StringDecoder2.GetString(1580704169));
                fontStringBuilder.WriteInteger(glyphIndex);
                fontStringBuilder.WriteStringLine(StringDecoder2.GetString(1580704161));
                if (widths != null)
                {
                    CodeRange range = fontInfo.GetGlyphs().GetRange(c);
                    fontStringBuilder.WriteStringLine(widths[i] == int.MinValue ? StringDecoder2.GetString(1580706923) : ScaleToUnits(range.GetEnd() - widths[i]).ToString());
                }
            }

            if (glyphIndex <= 0)
            {
                result = true;
            }
        }

        return result;
    }

    public override void WriteFontData(Stream a)
    {
        charMap.Save(a, false, IsSubset());
    }

    /// <summary>
    /// Lists every mapped glyph whose scaled width differs from i, appending the glyph index
    /// followed by the width in brackets; glyphs whose width equals i are left out. For example,
    /// glyph 36 with width 600 and i 1000 adds 36[600].
    /// </summary>
    internal string BuildWidthArray(int i)
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append('[');
        for (int j = 0; j < charMap.GetCharToGlyphMap().Count; j++)
        {
            int value;
            char key = (char)charMap.GetCharToGlyphMap().Keys[j];
            int value2 = charMap.GetCharToGlyphMap().Values[j];
            CodeRange range = fontInfo.GetGlyphs().GetRange(key);
            value = ScaleToUnits(range.GetEnd());
            if (value != i)
            {
                stringBuilder.Append(ValueConverter5.FormatInteger(value2));
                stringBuilder.Append('[');
                stringBuilder.Append(ValueConverter5.FormatInteger(value));
                stringBuilder.Append(']');
            }
        }

        stringBuilder.Append(']');
        return stringBuilder.ToString();
    }

    public override void Write(ContentWriter3 text)
    {
        WriteFontDictionary(text);
        descendantFont.Write(text);
        WriteToUnicode(text);
    }

    /// <summary>
    /// Prefixes 'F' to the formatted index with each character shifted up by 17, so the digit '0'
    /// becomes 'A' and '1' becomes 'B'.
    /// </summary>
    protected override string BuildName()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append('F');
        string text = string.Format(StringDecoder2.GetString(1580293711), (object)GetIndex());
        for (int i = 0; i < text.Length; i++)
        {
            stringBuilder.Append((char)(text[i] + 17));
        }

        return stringBuilder.ToString();
    }

    private void WriteFontDictionary(ContentWriter3 a)
    {
        // Registers this object with the writer before its dictionary is written.
        a.AddEntry(this);
        a.WriteDictionaryStart();
        a.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580293411));
        a.WriteNamedString(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580293698));
        a.WriteNamedString(StringDecoder2.GetString(1580294098), StringDecoder2.GetString(1580293713));
        a.WriteNamedString(StringDecoder2.GetString(1580293572), string.Format(StringDecoder2.GetString(1580293588), (object)fontName));
        // The descendant font and ToUnicode entries refer to objects that Write emits after this
        // dictionary.
        a.WriteNamedString(StringDecoder2.GetString(1580293731), string.Format(StringDecoder2.GetString(1580446107), (object)descendantFont.FormatIndex()));
        a.WriteNamedString(StringDecoder2.GetString(1580293640), toUnicodeWriter.FormatIndex());
        a.WriteDictionaryEnd();
        a.WriteTrailer();
    }

    /// <summary>
    /// The ToUnicode stream is fixed lines, then the glyph mappings, then closing lines; it is sent
    /// to the writer only after all of them are queued.
    /// </summary>
    private void WriteToUnicode(ContentWriter3 a)
    {
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668040));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668093));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668745));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668761));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668772));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668681));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668695));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668707));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580293659));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580293683));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668900));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668808));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668821));
        WriteGlyphMappings();
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668479));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668621));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668665));
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668665));
        toUnicodeWriter.Write(a);
    }

    private void WriteGlyphMappings()
    {
        IntKeySortedList mappings = BuildGlyphMap();
        // The mapping count is written before the pairs, each pair giving a glyph index and then
        // its character code.
        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580293849), ValueConverter5.FormatInteger(mappings.Count()));
        for (int i = 0; i < mappings.Count(); i++)
        {
            int num = mappings.GetKeyAt(i);
            int num2 = (int)mappings.GetValueAt(i);
            toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668444), ValueConverter5.FormatIntSigned(num), ValueConverter5.FormatIntSigned(num2));
        }

        toUnicodeWriter.WriteOperator(StringDecoder2.GetString(1580668463));
    }

    /// <summary>
    /// Inverts the character-to-glyph map so it is keyed by glyph index; if two characters share a
    /// glyph, the one later in the map overwrites the earlier.
    /// </summary>
    private IntKeySortedList BuildGlyphMap()
    {
        IntKeySortedList obj = new IntKeySortedList();
        for (int i = 0; i < charMap.GetCharToGlyphMap().Count; i++)
        {
            int num = charMap.GetCharToGlyphMap().Keys[i];
            int num2 = charMap.GetCharToGlyphMap().Values[i];
            obj[num2] = num;
        }

        return obj;
    }
}
