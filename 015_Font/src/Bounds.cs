internal sealed partial class Bounds : GlyphTableBase
{
    /// <summary>
    /// First and last indices of the inclusive range covered by the packed values; GetValue returns
    /// 0 for any index outside this range.
    /// </summary>
    private int startGlyph;
    private int endGlyph;
    /// <summary>
    /// Selects the packing: formats 1, 2 and 3 give 2, 4 and 8 bits per value, and 32768 marks a
    /// variation index record that has no packed values.
    /// </summary>
    private int deltaFormat;
    private Bounds.TableKind kind;
    private System.Collections.Generic.List<sbyte> deltaValues = new System.Collections.Generic.List<sbyte>();

    internal Bounds(long tableOffset) : base(tableOffset)
    {
    }

    public int GetStartGlyph() => startGlyph;
    public int GetEndGlyph() => endGlyph;

    internal override void ReadFrom(BinaryFontReader reader)
    {
        // Reading starts at the position held in version.
        reader.SeekTo((long)version);

        startGlyph = reader.ReadUInt16();
        endGlyph = reader.ReadUInt16();

        // An inverted range throws in strict parsing; tolerant parsing stops with no values, so
        // every later GetValue call returns 0.
        if (endGlyph < startGlyph)
        {
            if (Aspose.Font.FontEnvironment.Current.Strictness ==
                Aspose.Font.FontEnvironment.ParsingStrictness.Tolerant)
                return;
            throw ExceptionFactory.CreateException(typeof(FontParseException),
                MessageFormatter.CreateFormatted(ErrorCatalog.Error4002, new object[] { startGlyph, endGlyph }));
        }

        deltaFormat = reader.ReadUInt16();
        if (deltaFormat < 1 || deltaFormat > 3)
        {
            // 32768 is accepted as a variation index record and stops reading there; any other
            // format outside 1 to 3 throws when strict or leaves no values when tolerant.
            if (deltaFormat == 32768)
            {
                kind = Bounds.TableKind.VariationIndex;
                return;
            }

            if (Aspose.Font.FontEnvironment.Current.Strictness ==
                Aspose.Font.FontEnvironment.ParsingStrictness.Tolerant)
                return;

            throw ExceptionFactory.CreateException(typeof(FontParseException),
                MessageFormatter.CreateFormatted(ErrorCatalog.Error4003, new object[] { deltaFormat }));
        }

        // Format 1, 2 and 3 unpack 8, 4 and 2 values per 16-bit word.
        int indicesPerRecord = (int)System.Math.Pow(2.0, (double)deltaFormat);
        int glyphCount = endGlyph - startGlyph + 1;
        int valuesPerRecord = 16 / indicesPerRecord;
        int i, j;
        while (deltaValues.Count < glyphCount)
        {
            ushort word = reader.ReadUInt16();
            // Full words are unpacked whole, and the last word yields only the values still
            // needed. Example: 5 values in format 2 take 4 from the first word and 1 from the
            // second.
            if (glyphCount > deltaValues.Count + valuesPerRecord)
            {
                for (i = 0; i < valuesPerRecord; i++)
                    deltaValues.Add(GlyphLoader.ReadSignedBits(word, i * indicesPerRecord, indicesPerRecord));
            }
            else
            {
                int remaining = glyphCount - deltaValues.Count;
                for (j = 0; j < remaining; j++)
                    deltaValues.Add(GlyphLoader.ReadSignedBits(word, j * indicesPerRecord, indicesPerRecord));
            }
        }

        kind = Bounds.TableKind.DeltaValues;
    }

    public sbyte GetValue(int glyphIndex)
    {
        // Out-of-range indices, variation index records and tables with no values all yield 0.
        if (glyphIndex < startGlyph || glyphIndex > endGlyph)
            return 0;
        if (kind != Bounds.TableKind.DeltaValues || deltaValues.Count == 0)
            return 0;
        // Values are stored from startGlyph on, so the first covered index maps to element 0.
        return deltaValues[glyphIndex - GetStartGlyph()];
    }
}
