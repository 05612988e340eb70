/*
 * Measures fonts with System.Drawing to derive the pixel metrics used for wrapping text.
 * GetFontMetrics draws on a 1x1 bitmap's Graphics to read the DPI. It then either takes fixed
 * widths from a small table of known family names and sizes, or measures characters with
 * MeasureCharWidth and MeasureDigitWidth. Both measuring methods retry once with a fallback font
 * when the measured width is zero. MatchPattern is a separate helper that finds a pattern with '*'
 * wildcards inside a character array.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

/// <summary>
/// Implements utility functions for font metrics calculation.
/// </summary>
internal sealed class TextMeasurer
{
    /// <summary>
    /// Calculates standard character width for window measurements.
    /// </summary>
    /// <param name="windows">The canvas to be used.</param>
    /// <param name="font">A font fer which the stardard width is calculated.</param>
    /// <returns>a value of the standard width.</returns>
    internal static int MeasureCharWidth(Graphics windows, Font font)
    {
        // The size is truncated before the test, so any font under one point, such as 0.5, is
        // rejected as well.
        if ((int)font.Size == 0)
            throw new ArgumentException("Font size must not be zero.");

        int w = 0;
        StringFormat format;
        // Only the first character of the string is measured, inside a 100 by 100 layout box, and
        // the width is truncated to whole pixels.
        CharacterRange[] ranges = { new CharacterRange(0, 1) };
        string s = "0";
        RectangleF rect = new RectangleF(0, 0, 100, 100);
        format = new StringFormat();
        format.SetMeasurableCharacterRanges(ranges);
        Region[] regions = new Region[1];
        regions = windows.MeasureCharacterRanges(s, font, rect, format);
        w = (int)regions[0].GetBounds(windows).Width;
        regions[0].Dispose();
        format.Dispose();
        // A zero width triggers one retry with the table's fallback family at the same size. The
        // name and style test stops the retry when the font already is that fallback, since a Font
        // built from only a name and a size has regular style, so the recursion goes at most one
        // level deep.
        if (w == 0)
        {
            Font f = new Font(StringTable2.fmp(1901536185), font.Size);
            try
            {
                if (f.Name != font.Name || f.Style != font.Style)
                    w = MeasureCharWidth(windows, f); //trying once again with another font
            }
            finally
            {
                f.Dispose();
            }
        }
        return w;
    }

    /// <summary>
    /// Calculates the width of a reference character for window measurements.
    /// </summary>
    /// <param name="windows">The canvas to be used.</param>
    /// <param name="font">The font to calculate width for.</param>
    /// <returns>The width of the reference character in the font.</returns>
    internal static int MeasureDigitWidth(Graphics windows, Font font)
    {
        // Works like MeasureCharWidth but measures the first character of a table string and has
        // no zero-size check.
        int w = 0;
        StringFormat format;
        CharacterRange[] ranges = { new CharacterRange(0, 1) };
        string s = StringTable2.fmp(1901582280);
        RectangleF rect = new RectangleF(0, 0, 100, 100);
        format = new StringFormat();
        format.SetMeasurableCharacterRanges(ranges);
        Region[] regions = new Region[1];
        regions = windows.MeasureCharacterRanges(s, font, rect, format);
        w = (int)regions[0].GetBounds(windows).Width;
        regions[0].Dispose();
        format.Dispose();
        if (w == 0)
        {
            Font f = new Font(StringTable2.fmp(1901536185), font.Size);
            try
            {
                if (f.Name != font.Name || f.Style != font.Style)
                    w = MeasureDigitWidth(windows, f); //trying once again with another font
            }
            finally
            {
                f.Dispose();
            }
        }
        return w;
    }

    /// <summary>
    /// Calculates font metrics that are useful in text wrapping operations.
    /// </summary>
    /// <param name="info">source data for font metrics calculation.</param>
    /// <returns>array of 5 metrics in the following order: dpi by X axis, 
    /// dpi by Y axis, standard char width in pixels, ratio of the max width to the standard width in 1/256 units, max width in pixels</returns>
    internal static int[] GetFontMetrics(SheetCollection info)
    {
        // Only the first item of the list is used; it must be a CellStyle, and a zero
        // GetWidthChars is rejected before any drawing.
        CellStyle fs = (CellStyle)info.GetItemList()[0];
        if (fs.GetWidthChars() == 0)
            throw new ArgumentException("Font size must not be zero.");

        bool isCalibri = false;
        int textMeasure = 0;
        // Defaults to 96 DPI, replaced by the DPI of the bitmap's Graphics.
        int sws = 96, swY = 96;
        int widthZero = 0, widthMax;

        Bitmap bitmap = new Bitmap(1, 1);
        try
        {
            System.Drawing.Graphics windows = System.Drawing.Graphics.FromImage(bitmap);
            try
            {
                sws = (int)windows.DpiX;
                swY = (int)windows.DpiY;

                FontStyle fStyle = FontStyle.Regular;
                if (fs.IsBold())
                    fStyle |= FontStyle.Bold;

                if (fs.IsStrikethrough())
                    fStyle |= FontStyle.Italic;

                string fontName = info.GetWorkbook().hhy(fs.GetFontName());
                float oldPointSize = (float)fs.GetWidth();

                // The fixed-width table is consulted only at 96 DPI for regular-style fonts; any
                // other DPI or style is measured instead.
                if (sws == 96 && fStyle == FontStyle.Regular)
                {
                    Font font = new Font(fontName, oldPointSize, fStyle);
                    try
                    {
                        // 1033 asks for the English (United States) family name, so the lookup
                        // does not depend on the system language.
                        string familyName = font.FontFamily.GetName(1033 /*Language.ENGLISH_US*/);
                        if (familyName != null)
                        {
                            // The name table is built by the first caller that finds it null and
                            // is kept in the static KeywordTables.UnitNames for later calls.
                            if (KeywordTables.UnitNames == null)
                            {
                                Dictionary<string, int> names = new Dictionary<string, int>(7);
                                names.Add(StringTable2.fmp(1901536185), 0);
                                names.Add(StringTable2.fmp(1901499092), 1);
                                names.Add(StringTable2.fmp(1901499074), 2);
                                names.Add(StringTable2.fmp(1901499125), 3);
                                names.Add(StringTable2.fmp(1901499104), 4);
                                names.Add(StringTable2.fmp(1901499024), 5);
                                names.Add(StringTable2.fmp(1901499014), 6);
                                KeywordTables.UnitNames = names;
                            }
                            int fontIndex;
                            if (KeywordTables.UnitNames.TryGetValue(familyName, out fontIndex))
                            {
                                // Sizes are truncated before matching, so 10.5 points counts as
                                // 10. Example: family index 0 at 10 points gives widthZero 7 and
                                // textMeasure 5. That later yields widthMax 5 and a ratio of 5 / 7
                                // * 256 = 182 after truncation.
                                int pointSize = (int)oldPointSize;
                                switch (fontIndex)
                                {
                                    case 0:
                                        if (pointSize == 10)
                                        {
                                            widthZero = 7;
                                            textMeasure = 5;
                                            isCalibri = true;
                                        }
                                        else if (pointSize == 8)
                                        {
                                            widthZero = 6;
                                            textMeasure = 5;
                                            isCalibri = true;
                                        }
                                        break;
                                    case 1:
                                        if (pointSize == 7)
                                        {
                                            widthZero = 7;
                                            textMeasure = 5;
                                            isCalibri = true;
                                        }
                                        break;
                                    case 2:
                                    case 3:
                                        if (pointSize == 11)
                                        {
                                            widthZero = 8;
                                            textMeasure = 5;
                                            isCalibri = true;
                                        }
                                        break;
                                    case 4:
                                        if (pointSize == 9)
                                        {
                                            widthZero = 6;
                                            textMeasure = 5;
                                            isCalibri = true;
                                        }
                                        else if (pointSize == 11)
                                        {
                                            widthZero = 8;
                                            textMeasure = 5;
                                            isCalibri = true;
                                        }
                                        break;
                                    case 5:
                                        if (pointSize == 10)
                                        {
                                            widthZero = 6;
                                            textMeasure = 5;
                                            isCalibri = true;
                                        }
                                        break;
                                    case 6:
                                        if (pointSize == 10)
                                        {
                                            widthZero = 8;
                                            textMeasure = 5;
                                            isCalibri = true;
                                        }
                                        break;
                                }
                            }
                        }

                        // A known family at a size outside the table falls back to measuring.
                        if (!isCalibri)
                            widthZero = MeasureCharWidth(windows, font);
                    } finally {
           ((IDisposable)font).Dispose();
        }
                    if (!isCalibri)
                    {
                        float pointSizeF = 0.0f;
                        // The second font's size is GetWidthChars halved with integer division
                        // before it becomes float, so 21 gives 10; a point size of 1 or less uses
                        // 1 instead.
                        if (oldPointSize > 1)
                            pointSizeF = fs.GetWidthChars() / 2;
                        else
                            pointSizeF = 1.0f;

                        Font f = new Font(fontName, pointSizeF, fStyle);
                        try
                        {
                            textMeasure = MeasureDigitWidth(windows, (f));
                        } finally {
        ((IDisposable)f).Dispose();
    }
                    }
                }
                else
                {
                    // Same two measurements as the path above, with the second font's size
                    // computed as an integer.
                    Font f = new Font(fontName, oldPointSize, fStyle);
                    try
                    {
                        widthZero = MeasureCharWidth(windows, f);
                    } finally {
       ((IDisposable)f).Dispose();
    }
                    int ptsize = 0;
                    if (oldPointSize > 1)
                        ptsize = fs.GetWidthChars() / 2;
                    else
                        ptsize = 1;

                    Font f1 = new Font(fontName, ptsize, fStyle);
                    try
                    {
                        textMeasure = MeasureDigitWidth(windows, (f1));
                    } finally {
       ((IDisposable)f1).Dispose();
    }
                }
                windows.Dispose();
            }
            finally
            {
                if (windows != null)
                    ((IDisposable)windows).Dispose();
            }

            bitmap.Dispose();
        }
        finally
        {
            ((IDisposable)bitmap).Dispose();
        }

        // Table widths are used as they are, while measured widths get one extra pixel, or two
        // when GetWidthChars exceeds 30. Example: textMeasure 6, widthZero 7 and GetWidthChars 22
        // give widthMax 7 and a ratio of 256.
        if (isCalibri)
        {
            widthMax = textMeasure;
        }
        else
        {
            widthMax = textMeasure + (fs.GetWidthChars() > 30 ? 2 : 1);

        }
        // The ratio is widthMax over widthZero in 1/256 units, truncated to int.
        int widthAllCharsFraction = (int)(((double)widthMax / (double)widthZero) * 256);

        int[] ret = new int[5];
        ret[0] = sws;
        ret[1] = swY;
        ret[2] = widthZero;
        ret[3] = widthAllCharsFraction;
        ret[4] = widthMax;

        return ret;
    }

    /// <summary>
    /// Compares two arrays of characters ignoring '*' characters in the first array.
    /// </summary>
    /// <param name="a">input array 1</param>
    /// <param name="b">input array 2. This one is not processed for '*'s since the content must 
    /// not contain asterisk characters at all.</param>
    /// <param name="aStart">Start index in the first array.</param>
    /// <param name="bStart">Start index in the second array.</param>
    /// <returns>the index in the second array where the match ends.</returns>
    internal static int MatchPattern(char[] a, char[] b, int aStart, int bStart)
    {
        // Tries each start in b where the first pattern character matches, then walks both arrays,
        // and a mismatch moves on to the next start. Returns b.Length when no start matches or
        // when b ends mid-pattern, and otherwise the index of the last matched character. The
        // first pattern character is compared literally, and aStart must be inside a.
        for (; bStart < b.Length; bStart++)
        {
            if (a[aStart] == b[bStart])
            {
                bool ok = true;
                int i = bStart + 1;

                for (int j = aStart + 1; j < a.Length; j++)
                {
                    // A '*' ends literal matching. A trailing star matches the rest of b;
                    // otherwise the text after the star is searched from the current position by
                    // recursion. Example: pattern ab*d in xabcd matches ab at 1 and 2, then the
                    // recursive call finds d at 4 and returns 4.
                    if (a[j] == '*')
                    {
                        if (j + 1 == a.Length) return b.Length - 1;
                        return MatchPattern(a, b, j + 1, i);
                    }
                    // b ran out first, so i equals b.Length here.
                    if (i >= b.Length) return i;
                    if (a[j] != b[i])
                    {
                        ok = false;
                        break;
                    }
                    i++;
                }
                if (ok) return i - 1;
            }
        }
        return bStart;
    }
}
