/*
 * Measures text and estimates how many characters fit in a column, using per-style FontMetrics2
 * objects that are built lazily and cached. Callers set the style with SetStyleIndex and the
 * available width with SetColumnWidth, then call the measuring methods, each of which first runs
 * ResolveFontIndex to fill fonts and widthsOfA for that slot. widthsOfA doubles as a state table:
 * -2 marks an unresolved slot, -1 a shrink-to-fit style, values at or below -10.5 redirect to
 * another slot with an equal font, and non-negative values hold the slot's reference width.
 * SetScale changes the measuring scale and sends resolved slots back to the unresolved state.
 */
using System;
using Aspose.Cells;

/// <summary>
/// Estimates text widths and how many characters fit in a given width for the workbook's fonts.
/// </summary>
internal sealed class TextWidthEstimator : MeasuredBase
{
    /// <summary>
    /// The style table that supplies the fonts of the cell styles.
    /// </summary>
    readonly StyleTable styles;
    readonly bool bold;
    readonly bool italic;
    /// <summary>
    /// When true, reference widths and maxWidth are in measured units; when false, they are ratios
    /// to widthOfA, so maxWidth counts base-font reference widths.
    /// </summary>
    readonly bool widthUnitIsCharacter;
    readonly bool shrinkToFit;
    readonly FontMetrics2 baseFont;
    readonly FontMetrics2[] fonts;
    readonly double[] widthsOfA;
    /// <summary>
    /// The base font's reference width at the current scale, used to convert between the two unit
    /// modes.
    /// </summary>
    double widthOfA;
    /// <summary>
    /// UpdateBaseWidths resets this to 12 reference widths, and SetScale calls UpdateBaseWidths, so
    /// SetColumnWidth has to come after any SetScale.
    /// </summary>
    double maxWidth;
    int fontIndex;
    double scale = 1;

    public TextWidthEstimator(Aspose.Cells.Workbook book, bool useCharacterUnit, bool isBold, bool isItalic)
    {
        styles = book.Worksheets.cjfi();
        bold = isBold;
        italic = isItalic;
        widthUnitIsCharacter = useCharacterUnit;

        Aspose.Cells.Style defaultStyle = book.DefaultStyle;
        shrinkToFit = defaultStyle.ShrinkToFit;

        Aspose.Cells.Font font = defaultStyle.Font;
        baseFont = new FontMetrics2(font.Name, font.Size, font.cffa(), true, null);

        // yao() must return at least 16, or the writes to slot 15 throw IndexOutOfRangeException.
        fonts = new FontMetrics2[styles.yao()];
        fonts[0] = baseFont;
        fonts[15] = baseFont;

        widthsOfA = new double[fonts.Length];
        ArrayUtil.FillDoubles(widthsOfA, 1, widthsOfA.Length, -2d);

        UpdateBaseWidths();
    }

    public override bool UsesBoldFont()
    {
        return bold;
    }

    internal void SetScale(double v)
    {
        // Changes smaller than 0.00001 are ignored, so repeated calls with the same scale keep the
        // cache.
        if (Math.Abs(scale - v) < 1E-05)
        {
            return;
        }

        scale = v;
        UpdateBaseWidths();

        // Only non-negative widths go back to -2; shrink and redirect codes survive, and a
        // redirect's target is remeasured the next time it is reached.
        for (int i = 0; i < widthsOfA.Length; i++)
        {
            if (widthsOfA[i] >= 0.0)
            {
                widthsOfA[i] = -2.0;
            }
        }
    }

    public void SetStyleIndex(int fontIndex)
    {
        if (fontIndex > -1 && fontIndex < fonts.Length)
        {
            this.fontIndex = fontIndex;
            return;
        }

        // Out-of-range indices fall back to slot 0.
        this.fontIndex = 0;
    }

    public void SetColumnWidth(double value)
    {
        maxWidth = value;
    }

    public double MeasureText(string text)
    {
        int index = ResolveFontIndex();
        return (widthsOfA[index] < -0.5 ? baseFont : fonts[index]).azzh(text, bold, italic, scale);
    }

    public override int EstimateCharCount(string cell, char ch)
    {
        int index = ResolveFontIndex();
        // A shrink-to-fit style always reports 1.
        if (widthsOfA[index] < -0.5)
        {
            return 1;
        }

        FontMetrics2 font = fonts[index];

        double oneW = font.azzh(ch, bold, italic, scale);
        if (oneW <= 0.0)
        {
            return 0;
        }

        // In character mode, with maxWidth 84, a cell text 20 wide and ch 8 wide, the result is
        // (84 - 20) / 8 = 8. A cell text wider than the column gives zero or a negative count.
        return (int)(((widthUnitIsCharacter ? maxWidth : maxWidth * widthOfA) - (string.IsNullOrEmpty(cell) ? 0d : font.azzh(cell, bold, italic, scale))) / oneW);
    }

    public override int EstimateCharCountForText(string cell, string str)
    {
        int index = ResolveFontIndex();
        if (widthsOfA[index] < -0.5)
        {
            return 1;
        }

        FontMetrics2 font = fonts[index];

        double oneW = font.azzh(str, bold, italic, scale);
        if (oneW <= 0.0)
        {
            return 0;
        }

        return (int)(((widthUnitIsCharacter ? maxWidth : maxWidth * widthOfA) - (string.IsNullOrEmpty(cell) ? 0d : font.azzh(cell, bold, italic, scale))) / oneW);
    }

    public override bool FitsWithin(string text)
    {
        int index = ResolveFontIndex();
        return (widthsOfA[index] < -0.5 ? baseFont : fonts[index]).azzh(text, bold, italic, scale) <= (widthUnitIsCharacter ? maxWidth : maxWidth * widthOfA);
    }

    public override int FitCharCount(char[] chs)
    {
        int index = ResolveFontIndex();
        return (widthsOfA[index] < -0.5 ? baseFont : fonts[index]).azzh(widthUnitIsCharacter ? maxWidth : maxWidth * widthOfA, chs, bold, italic, scale);
    }

    protected override int EstimateLength(string text)
    {
        int index = ResolveFontIndex();

        double widthA = widthsOfA[index];
        if (widthA < -0.5)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // Shrink-to-fit styles give 11 minus the text length, which goes negative for
                // texts longer than 11.
                return 11 - text.Length;
            }

            return 11;
        }

        if (widthA <= 0.0)
        {
            return 0;
        }

        if (string.IsNullOrEmpty(text))
        {
            return (int)(maxWidth / widthA);
        }

        // Subtracts the text width in maxWidth's unit, then divides by the slot's width. In ratio
        // mode, with maxWidth 12, a text 2 base widths wide and widthA 1.25, the result is (12 -
        // 2) / 1.25 = 8.
        return (int)((maxWidth - (widthUnitIsCharacter ? fonts[index].azzh(text, bold, italic, scale) : fonts[index].azzh(text, bold, italic, scale) / widthOfA)) / widthA);
    }

    private void UpdateBaseWidths()
    {
        widthOfA = baseFont.azzh(bold, italic, scale);

        if (widthUnitIsCharacter)
        {
            widthsOfA[0] = widthOfA;
            widthsOfA[15] = widthOfA;
            maxWidth = 12.0 * widthOfA;
        }
        else
        {
            widthsOfA[0] = 1.0;
            widthsOfA[15] = 1.0;
            maxWidth = 12.0;
        }
    }

    private int ResolveFontIndex()
    {
        int result = fontIndex;

        double widthA = widthsOfA[result];
        // A redirect to slot i is stored as -i - 10.5; for i = 3 the entry is -13.5, (int)13.5
        // gives 13, and 13 - 10 gives 3.
        if (widthA < -9.5)
        {
            result = -(int)widthA - 10;
            widthA = widthsOfA[result];
            if (widthA < -1.5)
            {
                widthsOfA[result] = widthUnitIsCharacter ? fonts[result].azzh(bold, italic, scale) : fonts[result].azzh(bold, italic, scale) / widthOfA;
            }

            return result;
        }

        if (widthA > -1.5)
        {
            return result;
        }

        Style style = styles.yan(result);
        if (style == null)
        {
            fonts[result] = baseFont;
            // A missing style uses the base font; when the default style shrinks to fit, the slot
            // becomes -1 instead of a width.
            widthsOfA[result] = shrinkToFit ? -1.0 : (widthUnitIsCharacter ? widthOfA : 1.0);
            return result;
        }

        if (style.ShrinkToFit)
        {
            widthsOfA[result] = -1.0;
            return result;
        }

        Font font = style.chzd();
        // A style with no font of its own borrows the font of the style that chyb names, unless
        // chyb is 0 or 15, the slots already preset to baseFont.
        if (font == null && style.chyb > 0 && style.chyb != 15)
        {
            font = styles.yan(style.chyb).chzd();
        }

        if (font == null || baseFont.azzh(font.Name, font.Size, font.cffa()))
        {
            fonts[result] = baseFont;
            widthsOfA[result] = shrinkToFit ? -1.0 : (widthUnitIsCharacter ? widthOfA : 1.0);
            return result;
        }

        // Looks for a resolved slot with the same font; the > -0.5 test skips unresolved, shrink
        // and redirect slots, whose fonts entry may be null. On a match this slot stores a
        // redirect to it.
        for (int i = 0; i < widthsOfA.Length; i++)
        {
            if (widthsOfA[i] > -0.5 && fonts[i].azzh(font.Name, font.Size, font.cffa()))
            {
                widthsOfA[result] = -(double)i - 10.5;
                return i;
            }
        }

        FontMetrics2 md = new FontMetrics2(font.Name, font.Size, font.cffa(), true, baseFont);
        fonts[result] = md;
        widthsOfA[result] = widthUnitIsCharacter ? md.azzh(bold, italic, scale) : md.azzh(bold, italic, scale) / widthOfA;
        return result;
    }
}
