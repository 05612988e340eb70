/*
 * Measures text as rectangles anchored at the origin. MeasureBounds uses glyph-table measurement
 * when a style check is true, and otherwise takes the size from TextMetrics.ekgo. CreateSpacing
 * builds a run of spaces wide enough to cover a given width.
 */
using System;
using System.Drawing;

sealed class TextMeasurer : TextMeasurerBase
{
    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    public Font __nd5ff6288e29457baad0cea53(Font font) => font;

    internal RectangleF MeasureBounds(string text, TextStyle3 style)
    {
        if(style.__n52765a6789681b207bf9182f()) return MeasureTextBounds(text, style);
        var size = MeasureTextSize(text, style.__n54b9ef4d82f8eca83b91538a());
        return new RectangleF(0, 0, size.Width, size.Height);
    }

    public SizeF MeasureSize(string text, TextMetrics metrics) => MeasureTextSize(text, metrics);

    public string CreateSpacing(float width, TextStyle3 style)
    {
        var bounds = MeasureBounds(StringTable2.GetString2(-1499668061), style);
        float spaceWidth = bounds.Width;
        // Example: width 10 with a measured width of 3 gives ceil(3.33) = 4 spaces. A zero or
        // negative measured width gives 1.
        int count = spaceWidth > 0 ? (int) Math.Ceiling(width / spaceWidth) : 1;
        // A zero width would give zero characters, so at least one space is always returned.
        if(count == 0) count = 1;
        char[] chars = new char[count];
        for(int i = 0; i < chars.Length; i++) chars[i] = ' ';
        return new string(chars);
    }

    public SizeF MeasureTextSize(string text, TextMetrics metrics) => metrics.ekgo(text);

    public RectangleF MeasureTextBounds(string text, TextStyle3 style)
    {
        if(style.__nca03d7663be961fa9ff3528d() is FontTable table)
        {
            // Builds a TTF font object from the table's bytes on every call, before walking the
            // text.
            var font = FontBuilder.btze(new FontFileInfo(FontProgramType.TTF, new BytesFontDataProvider(table.__n5b36595a2dfbb6efe69207f5().__n09e9d1fd238259c5911fc609())));
            float width = 0;
            foreach(char ch in text)
            {
                // Characters without a GlyphInfo are skipped and add no width.
                if(table.__nb39a647f1f650ef37210a20b(ch) is not GlyphInfo glyph) continue;
                // Each glyph's value is divided by a per-font divisor and multiplied by the same
                // style value used as the rectangle height.
                width += (float)(font.GetPadding().__ndf9bf8c3a9204bb160a6d963(new CodePoint((uint) glyph.__nfa1b9b5bf962a4dfc4de2199())) / font.GetPadding().__n8eaf2887c303156a04951d93()) * style.__n297ef719666f4ccc25e0d0e8();
            }
            return new RectangleF(0, 0, width, style.__n297ef719666f4ccc25e0d0e8());
        }

        if(style.__nca03d7663be961fa9ff3528d() is FallbackFontTable fallback)
        {
            float width = 0;
            foreach(char ch in text)
            {
                // Dividing by 4 and then by 1/0.24 equals multiplying by 0.06, so a metric of 500
                // adds 30. A space without a metric adds a quarter of another style value; other
                // characters without one add nothing.
                if(fallback.__nb39a647f1f650ef37210a20b(ch) is CharMetric metric) width += metric.__n55b5e38d074dacf14ef1d5f9() / 4 / (1 / 0.24f);
                else
                if(ch == ' ') width += style.__n983ef8ce243f1d4e7bf099fe() / 4;
            }
            return new RectangleF(0, 0, width, style.__n297ef719666f4ccc25e0d0e8());
        }

        // Any other table type gives zero width but keeps the style height.
        return new RectangleF(0, 0, 0, style.__n297ef719666f4ccc25e0d0e8());
    }
}
