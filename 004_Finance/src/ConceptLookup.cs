/*
 * Measures how many pixels a string takes when drawn in a cell style's font, and how many of its
 * characters fit in a given pixel width, using the workbook's default style and screen dpi. GDI+
 * does the measuring on the Graphics of a small off-screen bitmap. Both results are memoized in
 * hashtables, so repeated queries for the same style and text skip GDI+. FitTextLengthCore builds
 * on MeasureWidthWithFont: it starts from an average-character estimate and corrects it by
 * remeasuring prefixes.
 */
using System.Collections;
using System.Drawing;

internal sealed class ConceptLookup
{
    private Graphics graphics;
    private Font defaultFont;
    private int dpi = 96;
    /// <summary>
    /// textLengths caches measured pixel widths keyed by style and text, and textWidths caches fit
    /// character counts keyed by style, text and maxLength. Neither is cleared here, so each
    /// distinct key stays for the object's lifetime.
    /// </summary>
    private Hashtable textLengths = new Hashtable();
    private Hashtable textWidths = new Hashtable();

    internal ConceptLookup(DocumentSession workbook)
    {
        Bitmap bitmap = new Bitmap(10, 10);
        graphics = Graphics.FromImage(bitmap);
        defaultFont = CreateFont(workbook.GetItems().GetDefaultStyle());
        dpi = workbook.GetItems().GetScreenDpi();
    }

    internal int MeasureTextWidth(Cell2 pFormat, string text)
    {
        CellStyle pFont = null;
        if (pFormat != null)
        {
            pFont = pFormat.RawAnnotations();
            // A style whose index number is 0 counts as no style, so the default font is used and
            // the cache key matches the null-style entry.
            if (pFont != null && pFont.GetIndexNumber() == 0)
            {
                pFont = null;
            }
        }

        return MeasureWidthWithFont(pFont, text);
    }

    internal int MeasureWidthWithFont(CellStyle pFont, string text)
    {
        // Empty or null text returns 0 without touching the cache or GDI+.
        if (text == null || text.Length == 0)
        {
            return 0;
        }

        ScopedNameKey key = new ScopedNameKey(pFont, text);
        object o = textLengths[key];
        if (o != null)
        {
            return (int)o;
        }

        Font font = defaultFont;
        if (pFont != null)
        {
            font = CreateFont(pFont);
        }

        CharacterRange[] ranges = { new CharacterRange(0, text.Length) };
        StringFormat sf = new StringFormat();
        sf.SetMeasurableCharacterRanges(ranges);
        Region[] sfRegion = graphics.MeasureCharacterRanges(text, font, new RectangleF(0, 0, 1700, 100), sf);

        // Rounds the region width to the nearest pixel and adds 1, so bounds of 52.3 give
        // (int)52.8 + 1 = 53.
        int width = (int)(sfRegion[0].GetBounds(graphics).Width + .5) + 1;
        sf.Dispose();
        foreach (Region region in sfRegion)
        {
            region.Dispose();
        }

        // Only fonts created for a specific style are disposed; the shared default font is kept
        // for later calls.
        if (font != defaultFont)
        {
            font.Dispose();
        }

        textLengths[key] = width;
        return width;
    }

    internal int FitTextLength(Cell2 pFormat, string text, int maxLength)
    {
        CellStyle pFont = null;
        if (pFormat != null)
        {
            pFont = pFormat.RawAnnotations();
            if (pFont != null && pFont.GetIndexNumber() == 0)
            {
                pFont = null;
            }
        }

        return FitTextLengthCore(pFont, text, maxLength);
    }

    internal int MeasureTruncatedWidth(CellStyle pFont, string text, int maxLength, int cutoff)
    {
        string cutText = text.Substring(0, cutoff);
        int width = MeasureWidthWithFont(pFont, cutText);

        // A positive result means the prefix leaves more than a 4-pixel margin inside maxLength; a
        // negative result means it overruns that margin.
        int retVal = maxLength - width - 4;
        return retVal;
    }

    // Measure the number of characters in the Text that will fit in MaxLength pixels.
    internal int FitTextLengthCore(CellStyle pFont, string text, int maxLength)
    {
        ScopedNameKey key = new ScopedNameKey(pFont, text, maxLength);
        object o = textWidths[key];
        if (o != null)
        {
            return (int)o;
        }

        // Get the number of characters in the Text that will fit in maxLength pixels.
        int width = MeasureWidthWithFont(pFont, text);
        int retVal;
        // Returns -1 when the whole text fits, 0 on an exact fit, and otherwise the character
        // count found below.
        if (width < maxLength)
        {
            retVal = -1;
        }
        else if (width == maxLength)
        {
            retVal = 0;
        }
        else
        {
            int textLen = text.Length;
            // This is the average width per character: 200 px over 20 characters gives 10, so a
            // maxLength of 150 yields a first guess of 15 characters.
            float charWidth = (float)width / (float)textLen;

            if (width > 1600)
            {
                // For text wider than 1600 px, the average is replaced by the measured width of a
                // fixed string from the table.
                charWidth = MeasureWidthWithFont(pFont, StringTable2.GetString(1901520295));
            }

            int cutoff = (int)(maxLength / charWidth);

            if (cutoff > textLen)
            {
                cutoff = textLen;
            }

            int textWidth = MeasureTruncatedWidth(pFont, text, maxLength, cutoff);

            // An error within one character width is accepted as is. In the example, a
            // 15-character prefix of 148 px gives 150 - 148 - 4 = -2, so 15 is kept. A 130 px
            // prefix gives 16, which exceeds 10 and starts the growing loop.
            if (System.Math.Abs(textWidth) > charWidth)
            {
                if (textWidth > 0)
                {
                    while (textWidth > 0)
                    {
                        cutoff++;
                        textWidth = MeasureTruncatedWidth(pFont, text, maxLength, cutoff);
                    }

                    if (!(textWidth > 0))
                    {
                        // The loop stops on the first prefix that leaves no slack, so one
                        // character is taken back.
                        cutoff--;
                    }
                }
                else
                {
                    // Shrinks the prefix one character at a time until it leaves zero or more
                    // slack.
                    while (textWidth < 0)
                    {
                        cutoff--;
                        textWidth = MeasureTruncatedWidth(pFont, text, maxLength, cutoff);
                    }
                }
            }

            retVal = cutoff;
        }

        textWidths[key] = retVal;
        return retVal;
    }

    private Font CreateFont(CellStyle pFont)
    {
        string fontName = StringTable2.GetString(1901536185);
        int size = 10;
        FontStyle style = FontStyle.Regular;

        if (pFont != null)
        {
            fontName = pFont.GetFontName();
            // The point size comes from GetWidthChars, and the style bits below are OR-ed
            // together, so several can apply at once.
            size = pFont.GetWidthChars();
            if (pFont.IsBold())
            {
                style |= FontStyle.Bold;
            }

            if (pFont.IsStrikethrough())
            {
                style |= FontStyle.Italic;
            }

            if (pFont.IsShadow())
            {
                style |= FontStyle.Strikeout;
            }

            if (pFont.GetFamily() != AccessLevel.None)
            {
                style |= FontStyle.Underline;
            }
        }

        Font result = new Font(fontName, size, style, GraphicsUnit.Point);
        return result;
    }

    internal int PointsToPixels(double points)
    {
        // The result is truncated: 10 pt at 96 dpi is 13.33 and gives 13 pixels.
        double pixels = points * dpi / 72;
        return (int)pixels;
    }

    internal double PixelsToPoints(int pixels)
    {
        // The result is not rounded, so a round trip loses precision: 13 pixels at 96 dpi is 9.75
        // points, not 10.
        return pixels * 72.0 / dpi;
    }
}
