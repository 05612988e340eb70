/*
 * Lays out, draws and measures text inside rectangles on a RenderContext, and aggregates numeric
 * cell values into a running maximum. DrawText picks a path from texttype and rotation: texttype 0
 * draws one formatted string, rotated about the rectangle's centre when the angle is not 0, while
 * any other texttype goes to DrawWrappedText, which stacks characters into vertical columns. The
 * MeasureText overloads follow the same split, so a caller can size a box by the rules used to
 * draw into it: MeasureHorizontal or MeasureTypographic for 0 and ±90 degrees, FitRotated for
 * other angles, and a column-walking loop for vertical text. MeasureTrimmed and MeasureOverhang
 * find ink extents by rendering into a small bitmap. MaxAggregator keeps the largest value fed
 * through its CellValueCoercer hooks, where empty and integer inputs count as zero.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using Aspose.Cells.Drawing.Texts;
using TextDirectionType = Aspose.Cells.TextDirectionType;


/// <summary>
/// Stateless holder of static text helpers; no instance data is kept, so every call works only from
/// its arguments and the RenderContext passed in.
/// </summary>
internal struct TextLayout {



    /// <summary>
    /// Converts the integer rectangle to floats and forwards, so both overloads share one drawing
    /// path.
    /// </summary>
    public static void DrawText(RenderContext Graphics, Rectangle rect, string str, int rotation, Font f, Color co, TextAlignment hal, TextAlignment val, int texttype, TextDirectionType td) {
        RectangleF rect2 = new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
        DrawText(Graphics, rect2, str, rotation, f, co, hal, val, texttype, td);
    }

    /// <summary>
    /// The switch uses the absolute rotation to choose a branch, but the transforms use the signed
    /// value. As a result 90 and -90 share the 90 branch yet turn in opposite directions.
    /// </summary>
    public static void DrawText(RenderContext Graphics, RectangleF rect, string str, int rotation, Font f, Color co, TextAlignment hal, TextAlignment val, int texttype, TextDirectionType td) {
        using (StringFormat stringFormat = new StringFormat())
        using (SolidBrush brush = new SolidBrush(co)) {
        stringFormat.Alignment = ToStringAlignment(hal);
        stringFormat.LineAlignment = ToStringAlignment(val);
        // texttype 0 is one horizontal, optionally rotated string; any other value is drawn as
        // vertical stacked characters.
        if (texttype == 0) {
            GraphicsState gs = null;
            switch (Math.Abs(rotation)) {
                case 0:
                    Graphics.DrawString(str, f, brush, rect, stringFormat);
                    return;
                case 90:
                    gs = Graphics.Save();
                    // Moves the origin to the rectangle's centre so the rotation turns the text
                    // about that point rather than the page corner.
                    Graphics.TranslateTransform(rect.Left + rect.Width / 2.0f, rect.Top + rect.Height / 2.0f);
                    Graphics.RotateTransform((float)(-rotation));
                    // Width and height swap so the text lays out along the turned axis; a 100x20
                    // box becomes (-10,-50,20,100) around the new origin.
                    rect = new RectangleF(-rect.Height / 2.0f, -rect.Width / 2.0f, rect.Height, rect.Width);
                    Graphics.DrawString(str, f, brush, rect, stringFormat);
                    // Restores the saved state so the translation and rotation do not leak into
                    // later drawing on the same context.
                    Graphics.RestoreState(gs);
                    return;
                default:
                    gs = Graphics.Save();
                    // The diagonal is the longest line that fits the box at any angle; a 30x40 box
                    // gives 50, used as the measuring width limit.
                    double hypotenuse = Math.Sqrt(Math.Pow(rect.Width, 2) + Math.Pow(rect.Height, 2));
                    // NoWrap keeps the rotated text on one line, so the measured size describes a
                    // single line.
                    stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                    SizeF nSize = Graphics.MeasureString3(str, f, (int)hypotenuse, stringFormat);
                    Graphics.TranslateTransform(rect.Left + rect.Width / 2.0f, rect.Top + rect.Height / 2.0f);
                    Graphics.RotateTransform(-rotation);
                    // The draw box is sized to the measured text and centred on the origin, so it
                    // is not clipped to the original rectangle.
                    RectangleF rect2 = new RectangleF(-nSize.Width / 2.0f, -nSize.Height / 2.0f, nSize.Width, nSize.Height);
                    Graphics.DrawString(str, f, brush, rect2, stringFormat);
                    Graphics.RestoreState(gs);
                    return;
            }
        } else {
            // Vertical text is drawn with the single given font, since no font setting is passed
            // for script fonts.
            DrawWrappedText(Graphics, str, f, co, rect.X, rect.Y, rect.Width, rect.Height, texttype, td, null);
        }
        }
    }

    /// <summary>
    /// Converts the integer box to floats and forwards to the SizeF overload.
    /// </summary>
    public static Size MeasureText(RenderContext Graphics, string str, int rotation, Font font, Size size, TextAlignment hal, TextAlignment val, int texttype, bool useCompatibleTextRendering) {
        SizeF tSize = new SizeF((float)size.Width, (float)size.Height);
        return MeasureText(Graphics, str, rotation, font, tSize, hal, val, texttype, useCompatibleTextRendering);
    }

    public static Size MeasureText(RenderContext Graphics, string str, int rotation, Font font, SizeF size, TextAlignment hal, TextAlignment val, int texttype, bool useCompatibleTextRendering) {
        // A trailing newline gets a space appended so the empty final line has content and adds
        // its height to the result.
        if (str.EndsWith("\n")) {
            str += " ";
        }

        if (texttype == 0) {
            switch (Math.Abs(rotation)) {
                case 0:
                    return MeasureHorizontal(Graphics, str, font, size, hal, val, 0);
                case 90:
                    // For ±90 degrees the text is measured horizontally in a box with swapped
                    // sides, truncated to whole pixels and one pixel taller in the width limit.
                    // The result is swapped back, so a 40x20 measure returns 20x40.
                    Size tss = MeasureHorizontal(Graphics, str, font, new SizeF((float)((int)size.Height + 1), (float)(int)size.Width), hal, val, 0);
                    return new Size(tss.Height, tss.Width);
                default:
                    // Other angles measure the text unconstrained and let FitRotated turn and
                    // scale it; empty text yields SizeF.Empty and so 0x0.
                    return FitRotated(string.IsNullOrEmpty(str) ? SizeF.Empty : DrawingUtils.MeasureTextAntiAliasFormat(Graphics, useCompatibleTextRendering, str, font, new StringFormat(StringFormat.GenericTypographic)), size, Math.Abs(rotation));
            }
        } else {
            // In this loop maxW is the height used in the current column, ySize the widest
            // character in it, xSize the summed column widths, xBottom the tallest column height,
            // and charsInYLine the count of characters in the current column.
            float maxW = 0;
            int linec = 0;
            float ySize = 0;
            float xSize = 0;
            float xBottom = 0;
            int charsInYLine = 0;
            int i;
            for (i = 0; i < str.Length; i++) {
                if (str[i] == '\n') {
                    // A newline closes the column using the width of the string's first
                    // non-newline character. An empty column counts one character height.
                    SizeF maxS = DrawingUtils.ToSizeF(MeasureString(Graphics, GetFirstChar(str), font));
                    if (maxW == 0) {
                        maxW = maxS.Height;
                    }

                    if (maxW > xBottom) {
                        xBottom = maxW;
                    }

                    xSize += maxS.Width;
                    maxW = 0;
                    ySize = 0;
                    linec++;
                } else {
                    SizeF tmpSgr = MeasureSingleLine(Graphics, str[i].ToString(), font);
                    SizeF tm = DrawingUtils.ToSizeF(MeasureString(Graphics, str[i].ToString(), font));
                    // Rotated characters swap axes: the width becomes the character's normal
                    // height and the height its single-line width. texttype 2 rotates every
                    // character that is not kept upright. Upright characters are stacked at 95
                    // percent of their height to tighten spacing.
                    if (CharClassifier.IsRotatedInVerticalText(str[i]) || texttype == 2 && !CharClassifier.IsUprightInVerticalText(str[i])) {
                        tm = new SizeF(tm.Height, tmpSgr.Width);
                    } else {
                        tm.Height = tmpSgr.Height * 0.95F;
                    }

                    if (tm.Width > ySize) {
                        ySize = tm.Width;
                    }

                    // When the next character would overflow the box height, the column is closed
                    // and i-- repeats that character in a new column. The charsInYLine check
                    // always puts at least one character in a column, so a character taller than
                    // the box cannot loop forever.
                    if (maxW + tm.Height > size.Height && charsInYLine != 0) {
                        if (maxW > xBottom) {
                            xBottom = maxW;
                        }

                        xSize += ySize;
                        maxW = 0;
                        ySize = 0;
                        linec++;
                        i--;
                        charsInYLine = 0;
                    } else {
                        maxW += tm.Height;
                        // While still on the first column its height feeds xBottom directly; later
                        // columns are compared against it only when they close.
                        if (linec == 0) {
                            xBottom += tm.Height;
                        }

                        // The last character closes its column here, because no newline or
                        // overflow will do it.
                        if (i == str.Length - 1) {
                            if (maxW + tm.Height > xBottom) {
                                xBottom = maxW + tm.Height;
                            }

                            xSize += ySize;
                        }

                        charsInYLine++;
                    }
                }
            }

            // Columns run left to right, so the summed column widths form the width and the
            // tallest column forms the height, each rounded up.
            return new Size(DrawingUtils.CeilingToInt(xSize), DrawingUtils.CeilingToInt(xBottom));
        }
    }

    /// <summary>
    /// Character spacing is considered only when a LineStyle is given with non-zero spacing and
    /// texttype is 0. Every other case goes to the ordinary overload.
    /// </summary>
    internal static Size MeasureText(RenderContext Graphics, string str, int rotation, Font font, SizeF size, TextAlignment hal, TextAlignment val, int texttype, bool useCompatibleTextRendering, LineStyle extTextFitShrink) {
        if (extTextFitShrink == null || extTextFitShrink.GetCharSpacing() == 0 || texttype != 0) {
            return MeasureText(Graphics, str, rotation, font, size, hal, val, texttype, useCompatibleTextRendering);
        } else {
            if (str.EndsWith("\n")) {
                str += " ";
            }

            switch (Math.Abs(rotation)) {
                case 0:
                    // The spacing value reaches MeasureHorizontal, where it only affects whether
                    // trailing spaces are measured.
                    return MeasureHorizontal(Graphics, str, font, size, hal, val, extTextFitShrink.GetCharSpacing());
                case 90:
                    Size tss = MeasureHorizontal(Graphics, str, font, new SizeF((float)((int)size.Height + 1), (float)(int)size.Width), hal, val, extTextFitShrink.GetCharSpacing());
                    return new Size(tss.Height, tss.Width);
                default:
                    return FitRotated(string.IsNullOrEmpty(str) ? SizeF.Empty : DrawingUtils.MeasureTextAntiAliasFormat(Graphics, useCompatibleTextRendering, str, font, new StringFormat(StringFormat.GenericTypographic)), size, Math.Abs(rotation));
            }
        }
    }

    /// <summary>
    /// Gives the first non-newline character, used as a representative column width. "W" is used
    /// when the string is empty or holds only newlines.
    /// </summary>
    private static string GetFirstChar(string str) {
        for (int i = 0; i < str.Length; i++) {
            if (str[i] != '\n') {
                return str[i].ToString();
            }
        }

        return "W";
    }

    /// <summary>
    /// Trailing spaces are counted in the width only when there are fewer than 20 of them. That
    /// flag is also set for text containing the hl.bv marker before a line break when no character
    /// spacing applies.
    /// </summary>
    private static Size MeasureHorizontal(RenderContext Graphics, string str, Font font, SizeF size, TextAlignment hal, TextAlignment val, double charSpacing) {
        StringFormat sf = new StringFormat();
        if (str.EndsWith(" ")) {
            if (CountTrailingSpaces(str) < 20) {
                sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            }
        } else {
            if (str.IndexOf(hl.bv + ")\n") > 0 || str.IndexOf(hl.bv + ")\r\n") > 0) {
                if (charSpacing == 0) {
                    sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                }
            }
        }

        sf.Alignment = ToStringAlignment(hal);
        sf.LineAlignment = ToStringAlignment(val);
        SizeF mszf = SizeF.Empty;
        // Any exception from measuring is swallowed, leaving the size at 0x0, the same result as
        // empty text.
        try {
            if (!string.IsNullOrEmpty(str)) {
                mszf = Graphics.MeasureString4(str, font, size, sf);
            }
        } catch {
            ;
        }

        // Rounding up keeps the returned box from cutting off a fractional pixel of the text.
        int w = DrawingUtils.CeilingToInt(mszf.Width);
        int h = DrawingUtils.CeilingToInt(mszf.Height);
        return new Size(w, h);
    }

    /// <summary>
    /// Strips one space at a time from the end; "ab  " gives 2, and a string of only spaces counts
    /// all of them.
    /// </summary>
    private static int CountTrailingSpaces(string str) {
        int j = 0;
        string tempS = str;
        while (tempS.EndsWith(" ")) {
            tempS = tempS.Substring(0, tempS.Length - 1);
            j++;
        }

        return j;
    }

    /// <summary>
    /// Returns the bounding box of the text turned by the angle's remainder modulo 90 (135 is
    /// treated as 45), scaled down uniformly to fit the limit.
    /// </summary>
    private static Size FitRotated(SizeF textSize, SizeF sizeLimited, int rotation) {
        double rad = (Math.Abs(rotation % 90) / 180.0) * Math.PI;
        double nWidth = textSize.Width * Math.Cos(rad) + textSize.Height * Math.Sin(rad);
        double nHeight = textSize.Width * Math.Sin(rad) + textSize.Height * Math.Cos(rad);
        // Each clamp rescales the other side by the same ratio, so the aspect ratio of the turned
        // box is preserved.
        if (nWidth > sizeLimited.Width) {
            nHeight = (sizeLimited.Width * nHeight) / nWidth;
            nWidth = sizeLimited.Width;
        }

        if (nHeight > sizeLimited.Height) {
            nWidth = (sizeLimited.Height * nWidth) / nHeight;
            nHeight = sizeLimited.Height;
        }

        return new Size(DrawingUtils.CeilingToInt(nWidth), DrawingUtils.CeilingToInt(nHeight));
    }

    /// <summary>
    /// Measures with the context's default string format and rounds both sides up to whole pixels.
    /// </summary>
    internal static Size MeasureString(RenderContext Graphics, string str, Font font) {
        SizeF measureObj = Graphics.MeasureString8(str, font);
        int w = DrawingUtils.CeilingToInt(measureObj.Width);
        int h = DrawingUtils.CeilingToInt(measureObj.Height);
        return new Size(w, h);
    }

    /// <summary>
    /// Converts the integer box to floats for the typographic-only measuring overload.
    /// </summary>
    public static Size MeasureText(RenderContext Graphics, string str, int rotation, Font font, Size size, TextAlignment hal, TextAlignment val, bool useCompatibleTextRendering) {
        SizeF tSize = new SizeF((float)size.Width, (float)size.Height);
        return MeasureText(Graphics, str, rotation, font, tSize, hal, val, useCompatibleTextRendering);
    }

    /// <summary>
    /// Measures without a texttype, so text is always horizontal. It uses typographic layout for 0
    /// and ±90 degrees and a width-and-height fit for other angles.
    /// </summary>
    public static Size MeasureText(RenderContext Graphics, string str, int rotation, Font font, SizeF size, TextAlignment hal, TextAlignment val, bool useCompatibleTextRendering) {
        switch (Math.Abs(rotation)) {
            case 0:
                return MeasureTypographic(Graphics, str, font, size, hal, val, useCompatibleTextRendering);
            case 90:
                // The box sides are swapped and truncated for ±90 degrees, and the result is
                // swapped back.
                Size tss = MeasureTypographic(Graphics, str, font, new SizeF((float)(int)size.Height, (float)(int)size.Width), hal, val, useCompatibleTextRendering);
                return new Size(tss.Height, tss.Width);
            default:
                return FitRotated(DrawingUtils.MeasureTextAntiAlias(Graphics, useCompatibleTextRendering, str, font), size, Math.Abs(rotation));
        }
    }

    /// <summary>
    /// Uses typographic spacing, includes trailing spaces, and wraps inside the given box, so the
    /// width never exceeds the box width unless a single word does.
    /// </summary>
    private static Size MeasureTypographic(RenderContext Graphics, string str, Font font, SizeF size, TextAlignment hal, TextAlignment val, bool useCompatibleTextRendering) {
        StringFormat ff = new StringFormat(StringFormat.GenericTypographic);
        ff.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        ff.Alignment = ToStringAlignment(hal);
        ff.LineAlignment = ToStringAlignment(val);
        SizeF szf = DrawingUtils.MeasureTextWrapped(Graphics, true, str, font, size, ff);
        int w = DrawingUtils.CeilingToInt(szf.Width);
        int h = DrawingUtils.CeilingToInt(szf.Height);
        return new Size(w, h);
    }

    /// <summary>
    /// An int.MaxValue width prevents wrapping, so this is one line's size, rounded up but returned
    /// as SizeF.
    /// </summary>
    public static SizeF MeasureSingleLine(RenderContext Graphics, string str, Font font) {
        StringFormat format = new StringFormat(StringFormat.GenericTypographic);
        format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        var sizef = Graphics.MeasureString3(str, font, int.MaxValue, format);
        var w = DrawingUtils.CeilingToInt(sizef.Width);
        var h = DrawingUtils.CeilingToInt(sizef.Height);
        return new SizeF(w, h);
    }

    private static SizeF MeasureTrimmed(RenderContext Graphics, string str, Font font, Size size) {
        SizeF sz = new SizeF((float)size.Width, (float)size.Height);
        return MeasureTrimmed(Graphics, str, font, sz);
    }

    /// <summary>
    /// Finds the width actually inked by the text by drawing its right end into a bitmap and
    /// scanning for the last dark column. The height is the layout height.
    /// </summary>
    private static SizeF MeasureTrimmed(RenderContext Graphics, string str, Font font, SizeF size) {
        size = new SizeF(size.Width, size.Height);
        float maxW;
        int h = DrawingUtils.CeilingToInt(Graphics.ActiveSettings().GetFontHeight(font));
        // Empty or null text has no ink width but still reports one font line of height.
        if (str is null || str.Length == 0) {
            return new SizeF(0, h);
        }

        Regex sheetPattern = RegexPatterns.SheetPattern;
        // When the whole string fails SheetPattern but its last character matches it, "J" is
        // appended before measuring.
        if (!sheetPattern.IsMatch(str) && sheetPattern.IsMatch(str.Substring(str.Length - 1))) {
            str += "J";
        }

        // For text that matches SheetPattern but not RowPattern, the width is measured between two
        // "|" characters and their own widths are subtracted. Multi-line results, over 1.5 font
        // heights, are returned as measured.
        if (!RegexPatterns.RowPattern.IsMatch(str) && sheetPattern.IsMatch(str)) {
            var tSize1 = Graphics.MeasureString5(str, font, new PointF(0, 0), new StringFormat(StringFormatFlags.MeasureTrailingSpaces));
            if (tSize1.Height > h * 1.5F) {
                return tSize1;
            }

            string spaceChar = "|";
            string str2 = spaceChar + str + spaceChar;
            SizeF szmax = new SizeF(int.MaxValue, int.MaxValue);
            SizeF tSize0 = MeasureTrimmed(Graphics, spaceChar, font, szmax);
            SizeF tSize2 = MeasureTrimmed(Graphics, str2, font, szmax);
            // When the bracketed difference is not positive, one fifth of the font height is used
            // as the width.
            return new SizeF((float)(tSize2.Width - 2 * tSize0.Width > 0 ? tSize2.Width - 2 * tSize0.Width : h / 5F), tSize1.Height);
        }

        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            SizeF mes = Graphics.MeasureString4(str, font, size, format);
            bool strappended = false;
            // Single-line text gets "J" appended and the box widened by one font height so the
            // extra character still fits on the line; strappended records this for the scan below.
            if (mes.Height < h * 1.5F) {
                str += "J";
                size.Width += h;
                mes = Graphics.MeasureString4(str, font, size, format);
                strappended = true;
            }

            int Size = DrawingUtils.CeilingToInt(mes.Height);
            // Zero height or width is returned as measured, which also avoids creating a bitmap
            // with a zero side.
            if (Size < 1 || mes.Width < 1) {
                return mes;
            }

            // The bitmap spans only the rightmost tenth of the text, and at least 10 pixels,
            // because only the trailing edge needs scanning.
            int xsize = (int)(mes.Width * 0.1);
            if (xsize < 10) {
                xsize = 10;
            }

            using (var bm = new System.Drawing.Bitmap(xsize, Size))
            using (var gh = System.Drawing.Graphics.FromImage(bm)) {
                maxW = DrawingUtils.CeilingToInt(mes.Width);
                if (!strappended) {
                    gh.Clear(System.Drawing.Color.White);
                    // The text is placed so its right end falls inside the bitmap: for a 200 px
                    // text in a 20 px bitmap it starts at x = -180.
                    var rect = new RectangleF(xsize - maxW, 0, maxW, Size);
                    gh.DrawString(str, font, System.Drawing.Brushes.Black, rect, format);
                    // Scans columns from the right and drops one pixel of width per blank column.
                    // The inked column adds it back, so three blank columns turn 200 into 197.
                    for (int i = xsize - 1; i >= 0; i--) {
                        maxW--;
                        int j;
                        for (j = 0; j < Size; j++) {
                            var c = bm.GetPixel(i, j);
                            if (c.R != 255) {
                                break;
                            }
                        }

                        if (j < Size) {
                            maxW++;
                            break;
                        }
                    }
                } else {
                    gh.Clear(System.Drawing.Color.White);
                    // With the appended "J", only the row at half the font height is scanned, and
                    // the column where ink is first met is also subtracted.
                    gh.DrawString(str, font, System.Drawing.Brushes.Black, xsize - maxW, 0, format);
                    int i;
                    for (i = xsize - 1; i >= 0; i--) {
                        maxW--;
                        var c = bm.GetPixel(i, h / 2);
                        if (c.R != 255) {
                            break;
                        }
                    }
                }
            }

            // If the scan drives the width below zero, as when the text is narrower than the
            // bitmap, the measured width is used instead.
            if (maxW < 0) {
                maxW = mes.Width;
            }

            return new SizeF(maxW, Size);
        }
    }

    /// <summary>
    /// Maps both horizontal and vertical alignments: Left and Top go to Near, Right and Bottom go
    /// to Far, and Center or any other value goes to Center.
    /// </summary>
    public static StringAlignment ToStringAlignment(TextAlignment hal) {
        if (hal == TextAlignment.Center) {
            return StringAlignment.Center;
        } else {
            if (hal == TextAlignment.Left || hal == TextAlignment.Top) {
                return StringAlignment.Near;
            } else {
                if (hal == TextAlignment.Right || hal == TextAlignment.Bottom) {
                    return StringAlignment.Far;
                } else {
                    return StringAlignment.Center;
                }
            }
        }
    }

    /// <summary>
    /// Splits the text with CellRefPattern and returns the width of the widest piece measured with
    /// anti-aliasing, or 0 when none is wider.
    /// </summary>
    public static float MaxLineWidth(RenderContext Graphics, bool useCompatibleTextRendering, string strFull, Font font, bool horizental) {
        string[] strs = RegexPatterns.CellRefPattern.Split(strFull);
        float r = 0;
        int i;
        for (i = 0; i < strs.Length; i++) {
            SizeF sf = SizeF.Empty;
            if (horizental) {
                new StringFormat(StringFormat.GenericTypographic);
            } else {
                new StringFormat();
            }

            sf = DrawingUtils.MeasureTextAntiAlias(Graphics, useCompatibleTextRendering, strs[i], font);
            if (sf.Width > r) {
                r = sf.Width;
            }
        }

        return r;
    }

    /// <summary>
    /// Overhang is the gap between the layout size and the inked size, per side. A positive width
    /// means the layout box extends past the last drawn pixel.
    /// </summary>
    public static SizeF MeasureOverhang(RenderContext Graphics, string strText, Font f) {
        Size szMax = new Size(int.MaxValue, int.MaxValue);
        Size sz = MeasureString(Graphics, strText, f);
        SizeF tszF = MeasureTrimmed(Graphics, strText, f, szMax);
        return new SizeF(sz.Width - tszF.Width, sz.Height - tszF.Height);
    }

    /// <summary>
    /// Draws text as vertical columns of stacked characters and returns the y position reached in
    /// the last drawn column, or top when nothing is flushed.
    /// </summary>
    public static float DrawWrappedText(RenderContext Graphics, string str, Font font, Color color, float left, float top, float width, float height, int hv, TextDirectionType direction, Aspose.Cells.Font fontsetting) {
        float y = top;
        float x = left;
        if (direction == TextDirectionType.RightToLeft) {
            x = left + width;
        }

        Font fontF = null;
        Font fontL = null;
        bool fontSettingOk = false;
        // Script fonts apply only when the setting is a TextOptions carrying them. Far East
        // characters then use the FarEastName font and all others the Latin one, both at the
        // setting's size and the given font's style.
        if (fontsetting != null && fontsetting is Aspose.Cells.Drawing.Texts.TextOptions) {
            TextOptions fs = (TextOptions)fontsetting;
            if (fs != null && fs.HasScriptFonts()) {
                fontF = new Font(fs.FarEastName, (float)fs.Size, font.Style);
                fontL = new Font(fs.LatinName, (float)fs.Size, font.Style);
                fontSettingOk = true;
            }
        }

        float xmax = x;
        float yend;
        using (SolidBrush brush = new SolidBrush(color)) {
            float maxW = 0;
            float ySize = top;
            // These three lists run in parallel for the current column: the character, its stacked
            // size, and whether it is drawn rotated. Index j lines them up.
            ArrayList tmpStr = new ArrayList();
            ArrayList tmpSgr = new ArrayList();
            ArrayList tmpSgrVert = new ArrayList();
            for (int i = 0; i < str.Length; i++) {
                if (str[i] == '\n') {
                    var maxH = 0F;
                    for (int j = 0; j < tmpStr.Count; j++) {
                        maxH += ((SizeF)tmpSgr[j]).Height;
                    }

                    // A newline-ended column is centred vertically when its characters need less
                    // than the box height, otherwise it starts at the top.
                    ySize = height > maxH ? top + (height - maxH) / 2F : top;
                    float xtmp = x;
                    if (direction == TextDirectionType.RightToLeft) {
                        xtmp -= maxW / 2F;
                    } else {
                        xtmp += maxW / 2F;
                    }

                    for (int j = 0; j < tmpStr.Count; j++) {
                        SizeF siz = (SizeF)tmpSgr[j];
                        // A rotated character is drawn around its own centre: the origin moves
                        // there, turns 90 degrees, and the character is offset by half its swapped
                        // size.
                        if ((bool)tmpSgrVert[j]) {
                            var gs = Graphics.Save();
                            Graphics.TranslateTransform(xtmp, ySize + siz.Height / 2);
                            Graphics.RotateTransform(90);
                            if (fontSettingOk) {
                                string fstr = (string)tmpStr[j];
                                if (CharacterClass.IsFarEast(fstr[0])) {
                                    Graphics.DrawString(fstr, fontF, brush, -siz.Height / 2, -siz.Width / 2);
                                } else {
                                    Graphics.DrawString(fstr, fontL, brush, -siz.Height / 2, -siz.Width / 2);
                                }
                            } else {
                                Graphics.DrawString(((string)tmpStr[j]), font, brush, -siz.Height / 2, -siz.Width / 2);
                            }

                            Graphics.RestoreState(gs);
                            ySize = ySize + siz.Height;
                        } else {
                            if (fontSettingOk) {
                                string fstr = (string)tmpStr[j];
                                if (CharacterClass.IsFarEast(fstr[0])) {
                                    Graphics.DrawString(fstr, fontF, brush, xtmp - siz.Width / 2, ySize);
                                } else {
                                    Graphics.DrawString(fstr, fontL, brush, xtmp - siz.Width / 2, ySize);
                                }
                            } else {
                                Graphics.DrawString(((string)tmpStr[j]), font, brush, xtmp - siz.Width / 2, ySize);
                            }

                            ySize = ySize + siz.Height;
                        }
                    }

                    // After a newline the next column moves by the width of the string's first
                    // non-newline character, not by this column's widest character.
                    SizeF tszF = DrawingUtils.ToSizeF(MeasureString(Graphics, GetFirstChar(str), font));
                    if (direction == TextDirectionType.RightToLeft) {
                        x -= tszF.Width;
                    } else {
                        x += tszF.Width;
                    }

                    ySize = top;
                    maxW = 0;
                    tmpStr.Clear();
                    tmpSgr.Clear();
                    tmpSgrVert.Clear();
                } else {
                    SizeF tsgr = MeasureSingleLine(Graphics, str[i].ToString(), font);
                    SizeF tszF = DrawingUtils.ToSizeF(MeasureString(Graphics, str[i].ToString(), font));
                    tszF.Height = tsgr.Height;
                    bool isvt = false;
                    if (CharClassifier.IsRotatedInVerticalText(str[i]) || hv == 2 && !CharClassifier.IsUprightInVerticalText(str[i])) {
                        isvt = true;
                        tszF = new SizeF(tszF.Height, tsgr.Width);
                    } else {
                        tszF.Height = tsgr.Height * 0.95F;
                    }

                    if (tszF.Width > maxW) {
                        maxW = tszF.Width;
                    }

                    // A character that fits and is not the last one is queued; ySize tracks the
                    // column's running bottom.
                    if (ySize + tszF.Height <= top + height && i != str.Length - 1) {
                        ySize += tszF.Height;
                        tmpStr.Add(str[i].ToString());
                        tmpSgr.Add(tszF);
                        tmpSgrVert.Add(isvt);
                    } else {
                        bool minus = false;
                        // Reaching here with room left can only mean the last character, which is
                        // then queued so it is drawn with its column.
                        if (ySize + tszF.Height <= top + height) {
                            minus = true;
                        }

                        if (i == str.Length - 1 & minus) {
                            tmpStr.Add(str[i].ToString());
                            tmpSgr.Add(tszF);
                            tmpSgrVert.Add(isvt);
                        }

                        ySize = top;
                        float xtmp = x;
                        if (direction == TextDirectionType.RightToLeft) {
                            xtmp -= maxW / 2F;
                        } else {
                            xtmp += maxW / 2F;
                        }

                        var hSum = 0F;
                        for (int j = 0; j < tmpSgr.Count; j++) {
                            var s = (SizeF)tmpSgr[j];
                            hSum += s.Height;
                        }

                        var offsetY = 0F;
                        // Only the final column is centred vertically; columns closed by overflow
                        // start at the top.
                        if (i == str.Length - 1 && hSum < height) {
                            offsetY = (height - hSum) / 2;
                        }

                        for (int j = 0; j < tmpStr.Count; j++) {
                            SizeF siz = (SizeF)tmpSgr[j];
                            if ((bool)tmpSgrVert[j]) {
                                var gs = Graphics.Save();
                                Graphics.TranslateTransform(xtmp, ySize + siz.Height / 2 + offsetY);
                                Graphics.RotateTransform(90);
                                if (fontSettingOk) {
                                    string fstr = (string)tmpStr[j];
                                    if (CharacterClass.IsFarEast(fstr[0])) {
                                        Graphics.DrawString(fstr, fontF, brush, -siz.Height / 2, -siz.Width / 2);
                                    } else {
                                        Graphics.DrawString(fstr, fontL, brush, -siz.Height / 2, -siz.Width / 2);
                                    }
                                } else {
                                    Graphics.DrawString(((string)tmpStr[j]), font, brush, -siz.Height / 2, -siz.Width / 2);
                                }

                                Graphics.RestoreState(gs);
                                ySize = ySize + siz.Height;
                            } else {
                                if (fontSettingOk) {
                                    string fstr = (string)tmpStr[j];
                                    if (CharacterClass.IsFarEast(fstr[0])) {
                                        Graphics.DrawString(fstr, fontF, brush, xtmp - siz.Width / 2, ySize + offsetY);
                                    } else {
                                        Graphics.DrawString(fstr, fontL, brush, xtmp - siz.Width / 2, ySize + offsetY);
                                    }
                                } else {
                                    Graphics.DrawString(((string)tmpStr[j]), font, brush, xtmp - siz.Width / 2, ySize + offsetY);
                                }

                                ySize = ySize + siz.Height;
                            }
                        }

                        // After the last character the loop ends. Otherwise i-- retries the
                        // overflowing character as the first one of the next column.
                        if (i == str.Length - 1 & minus) {
                            break;
                        } else {
                            i--;
                        }

                        // Drawing stops once the next column would start outside the rectangle,
                        // and the remaining characters are not drawn.
                        if (direction == TextDirectionType.RightToLeft) {
                            x -= maxW;
                            if (x < left) {
                                break;
                            }
                        } else {
                            x += maxW;
                            if (x > left + width) {
                                break;
                            }
                        }

                        ySize = top;
                        maxW = 0;
                        tmpStr.Clear();
                        tmpSgr.Clear();
                        tmpSgrVert.Clear();
                    }
                }
            }

            // After a final flush ySize is not reset, so the returned value is the bottom of the
            // last drawn column.
            yend = ySize;
        }

        // Only the script fonts created here are disposed; the caller's font is left alone.
        fontF?.Dispose();
        fontL?.Dispose();
        return yend;
    }
}

/// <summary>
/// Keeps the largest numeric value seen since the last Resize, and reports 0 when nothing has been
/// seen.
/// </summary>
internal sealed class MaxAggregator : CellValueCoercer {
    /// <summary>
    /// Set by the first value taken after a Resize; until then ymb is ignored.
    /// </summary>
    private bool yma;

    /// <summary>
    /// The largest value seen so far; valid only while yma is set.
    /// </summary>
    private double ymb;

    public MaxAggregator(bool shiftWithBottomRows, bool shiftWithRightColumns) : base(shiftWithBottomRows, false, shiftWithRightColumns) {
    }

    /// <summary>
    /// Only the flag is cleared; the old ymb stays but is overwritten by the next value taken.
    /// </summary>
    public override void Resize(int row, int column) {
        yma = false;
    }

    public override FormulaValue2 Take() {
        if (yma) {
            return new NumberValue(ymb);
        }

        return NumberValue.Zero;
    }

    /// <summary>
    /// Always false for this aggregator.
    /// </summary>
    protected override bool IsPrimaryAllowed() {
        return false;
    }

    /// <summary>
    /// True only once a value has been seen and the current maximum is zero or above.
    /// </summary>
    protected override bool IsSecondaryAllowed() {
        return yma && ymb >= 0;
    }

    /// <summary>
    /// An empty input counts as zero: it raises a negative maximum to 0 or starts the maximum at 0.
    /// </summary>
    protected override FormulaValue2 ResultEmpty() {
        if (yma) {
            if (ymb < 0) {
                ymb = 0;
            }
        } else {
            yma = true;
            ymb = 0;
        }

        return BoolValue.FalseInstance;
    }

    /// <summary>
    /// The integer argument is ignored and treated like an empty input, so inputs -5 then integer 7
    /// give a maximum of 0.
    /// </summary>
    protected override FormulaValue2 ResultFromInt(int even) {
        return ResultEmpty();
    }

    /// <summary>
    /// Keeps the larger of the stored and new value; inputs -3, 2, 1 leave 2.
    /// </summary>
    protected override FormulaValue2 ResultFromDouble(double even) {
        if (yma) {
            if (even > ymb) {
                ymb = even;
            }
        } else {
            yma = true;
            ymb = even;
        }

        return BoolValue.FalseInstance;
    }

    /// <summary>
    /// The column argument is ignored; only the double counts.
    /// </summary>
    protected override FormulaValue2 ResultFromDoubleAndInt(double even, int col) {
        return ResultFromDouble(even);
    }
}
