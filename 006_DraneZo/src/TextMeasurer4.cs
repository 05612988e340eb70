/// <summary>
/// Measures text and builds indent strings. Runs whose text comes from a source are measured from
/// glyph data in MeasureBounds, and other runs are measured by their font. BuildIndent uses
/// MeasureText to work out how many spaces fill a width.
/// </summary>
internal sealed class TextMeasurer4 : TextMeasurer2
{
    public System.Drawing.Font ResolveFont(System.Drawing.Font font)
    {
        return font;
    }

    internal System.Drawing.RectangleF MeasureText(string text, TextRun2 run)
    {
        // Source-backed runs return glyph-summed bounds, while other runs use the font's size
        // placed at the origin.
        if (run.IsFromSource())
            return MeasureBounds(text, run);

        System.Drawing.SizeF size = MeasureWithMetrics(text, run.GetFont());
        return new System.Drawing.RectangleF(0, 0, size.Width, size.Height);
    }

    public System.Drawing.SizeF MeasureSize(string text, TextFont font) => MeasureWithMetrics(text, font);

    /// <summary>
    /// Measures one decoded sample string and rounds width divided by its width up to a count of
    /// spaces. Example: width 10 and sample width 3 gives ceil(3.33) = 4 spaces. A sample width of
    /// zero or less gives a single space.
    /// </summary>
    public string BuildIndent(float width, TextRun2 run)
    {
        System.Drawing.RectangleF bounds = MeasureText(StringDecoder2.GetString(1580706615), run);
        float spaceWidth = bounds.Width;
        int count = spaceWidth > 0 ? (int)System.Math.Ceiling(width / spaceWidth) : 1;

        // A width of zero rounds to zero characters, so this keeps at least one space.
        if (count == 0)
            count = 1;

        char[] chars = new char[count];
        ArrayHelper2.Fill(chars, 0, chars.Length, ' ');

        return new string(chars);
    }

    public System.Drawing.SizeF MeasureWithMetrics(string text, TextFont font) => font.GetTextSize(text);

    /// <summary>
    /// Sums a width per character from the run's text source. Characters with no entry add nothing,
    /// except spaces in the indexed-buffer case, which add the run's advance divided by 4. If the
    /// source is neither type, the width stays 0. The height is always the font size.
    /// </summary>
    public System.Drawing.RectangleF MeasureBounds(string text, TextRun2 run)
    {
        float width = 0;
        float scale = 4.1666665f;

        if (run.GetTextSource() is KeyedItemList2 keyedList)
        {
            IDocumentNode3 font = PdfElement.FromSource(new FontFile2(FontFormat.TrueType, new ByteArrayStream2(((PacketState)keyedList.GetResult()).GetFooter())));

            foreach (var character in text)
            {
                // Glyph width divided by units per em is scaled by the font size. Example: 500 /
                // 1000 at size 12 adds 6.
                if (keyedList.GetEntry(character) is SettingsRecord3 entry)
                    width += (float)(font.FontSet().GetGlyphWidth(new SymbolKey((uint)entry.GetCapacity())) / font.FontSet().GetUnitsPerEm()) * run.GetFontSize();
            }
        }
        else if (run.GetTextSource() is IndexedBuffer buffer)
        {
            foreach (var character in text)
            {
                // Each slot offset is divided by 4 and then by the scale.
                if (buffer.GetEntry(character) is SlotState slot)
                    width += slot.GetOffset() / 4f / scale;
                else if (character == ' ')
                    width += run.GetAdvance() / 4f;
            }
        }

        return new System.Drawing.RectangleF(0, 0, width, run.GetFontSize());
    }
}
