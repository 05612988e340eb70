/*
 * Measures and draws cell text with GDI+. MeasureText and MeasureTextLayout branch on the absolute
 * rotation. At 0 the text is measured in the bounds. At 90 it is measured in the bounds with width
 * and height swapped, and the result is swapped back. At other angles the text's unbounded size is
 * taken and its turned bounding box is fitted into the bounds. MeasureText also handles 255, a
 * stacked layout of one character per row that DrawRotatedText paints. MeasureVisibleSize draws
 * text into a small bitmap and scans its pixels for the real ink width, which MeasureTextPadding
 * compares with the plain measurement.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;

internal struct TextMeasurer2
{
    public static Size MeasureText(RenderContext context, string text, int rotation, Font font, SizeF bounds, TextAlignment horizontal, TextAlignment vertical, bool antiAlias)
    {
        return TextMeasurer2.MeasureTextWithPadding(context, text, rotation, font, bounds, horizontal, vertical, null, antiAlias);
    }

    public static Size MeasureTextWithPadding(RenderContext context, string text, int rotation, Font font, SizeF bounds, TextAlignment horizontal, TextAlignment vertical, glj padding, bool antiAlias)
    {
        // The sign of the rotation is dropped, so -45 and 45 measure alike. Only the 0 and 90
        // cases wrap text inside the bounds; other angles measure it unwrapped first.
        int angle = Math.Abs(rotation);
        switch (angle)
        {
            case 0:
            {
                Size result = TextMeasurer2.MeasureHorizontalText(context, text, font, bounds, horizontal, vertical, antiAlias);
                if (padding != null)
                {
                    // Padding adds twice its bcon() value to the height only; the width is
                    // unchanged.
                    result.Height += 2 * padding.bcon();
                }
                return result;
            }
            case 90:
            {
                // The bounds are swapped and truncated to whole numbers, so the text is measured
                // as if laid flat in the turned box. The padding added to that height ends up in
                // the returned width after the swap back.
                Size rotated = TextMeasurer2.MeasureHorizontalText(context, text, font, new SizeF((float)((int)bounds.Height), (float)((int)bounds.Width)), horizontal, vertical, antiAlias);
                if (padding != null)
                {
                    rotated.Height += 2 * padding.bcon();
                }
                return new Size(rotated.Height, rotated.Width);
            }
            case 255:
            {
                // Every character takes the size of one reference string. If a single cell does
                // not fit the bounds, nothing is laid out and 0 by 0 is returned.
                Size charSize = TextMeasurer2.MeasureTextSize(context, StringTable.xjd(-301457173), font);
                if ((double)bounds.Width < (double)charSize.Width || (double)bounds.Height < (double)charSize.Height)
                {
                    return new Size(0, 0);
                }
                int width = 0;
                int height = 0;
                // For example, bounds of 50 by 100, a 10 by 20 cell and 12 characters give 5 rows
                // per column, 5 columns that fit and 3 columns needed, so the result is 30 by 100.
                // With 4 characters one column is enough, giving 10 by 80.
                int rowsPerColumn = (int)(bounds.Height / (float)charSize.Height);
                int maxColumns = (int)(bounds.Width / charSize.Width);
                int columnsNeeded = (int)Math.Ceiling((double)((float)text.Length / (float)rowsPerColumn));
                if (rowsPerColumn >= text.Length)
                {
                    height = text.Length * charSize.Height;
                    width = charSize.Width;
                }
                else
                {
                    if (columnsNeeded <= maxColumns)
                    {
                        width = charSize.Width * columnsNeeded;
                    }
                    else
                    {
                        // Text that needs more columns than fit is cut at maxColumns, so the width
                        // never exceeds the bounds.
                        width = charSize.Width * maxColumns;
                    }
                    height = charSize.Height * rowsPerColumn;
                }
                return new Size(width, height);
            }
            default:
            {
                // For any other angle, the unwrapped typographic size, padded in height, is turned
                // and scaled into the bounds by FitRotatedSize.
                SizeF measured = string.IsNullOrEmpty(text) ? SizeF.Empty : DrawingUtils.MeasureTextAntiAliasFormat(context, antiAlias, text, font, new StringFormat(StringFormat.GenericTypographic));
                if (padding != null)
                {
                    measured.Height += 2 * padding.bcon();
                }
                return TextMeasurer2.FitRotatedSize(measured, bounds, Math.Abs(rotation));
            }
        }
    }

    private static Size MeasureHorizontalText(RenderContext context, string text, Font font, SizeF bounds, TextAlignment horizontal, TextAlignment vertical, bool antiAlias)
    {
        // Null or empty text measures 0 by 0 without creating a StringFormat.
        if (string.IsNullOrEmpty(text))
        {
            return Size.Empty;
        }
        StringFormat stringFormat = new StringFormat();
        stringFormat.Alignment = TextMeasurer2.ToStringAlignment(horizontal);
        stringFormat.LineAlignment = TextMeasurer2.ToStringAlignment(vertical);
        // Trailing spaces are measured, so text ending in spaces comes out wider than its visible
        // characters.
        stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        SizeF sizeF = context.MeasureString4(text, font, bounds, stringFormat);
        stringFormat.Dispose();
        int width = DrawingUtils.CeilingToInt((double)sizeF.Width);
        int height = DrawingUtils.CeilingToInt((double)sizeF.Height);
        return new Size(width, height);
    }

    private static Size FitRotatedSize(SizeF size, SizeF bounds, int rotation)
    {
        // The angle is taken modulo 90, so 135 behaves like 45. The turned box is w·cos+h·sin wide
        // and w·sin+h·cos high.
        double radians = (double)Math.Abs(rotation % 90) / 180.0 * 3.1415926535897931;
        double width = (double)size.Width * Math.Cos(radians) + (double)size.Height * Math.Sin(radians);
        double height = (double)size.Width * Math.Sin(radians) + (double)size.Height * Math.Cos(radians);
        // Each overflow scales both sides by one factor, which keeps the proportions; width is
        // fitted first, then height. For example, 100 by 20 at 45 degrees gives about 84.9 by
        // 84.9, and in 60 by 200 bounds both sides become 60.
        if (width > (double)bounds.Width)
        {
            height = (double)bounds.Width * height / width;
            width = (double)bounds.Width;
        }
        if (height > (double)bounds.Height)
        {
            width = (double)bounds.Height * width / height;
            height = (double)bounds.Height;
        }
        return new Size(DrawingUtils.CeilingToInt(width), DrawingUtils.CeilingToInt(height));
    }

    internal static Size MeasureTextSize(RenderContext context, string text, Font font)
    {
        // Measures with MeasureString8, with no layout box and no StringFormat, unlike the bounded
        // measurements in this class.
        SizeF sizeF = context.MeasureString8(text, font);
        int width = DrawingUtils.CeilingToInt((double)sizeF.Width);
        int height = DrawingUtils.CeilingToInt((double)sizeF.Height);
        return new Size(width, height);
    }

    public static Size MeasureTextLayout(RenderContext context, string text, int rotation, Font font, SizeF bounds, TextAlignment horizontal, TextAlignment vertical, bool antiAlias)
    {
        switch (Math.Abs(rotation))
        {
            case 0:
                return TextMeasurer2.MeasureHorizontalLayout(context, text, font, bounds, horizontal, vertical, antiAlias);
            case 90:
            {
                // At 90 degrees the wrapped typographic layout runs in swapped, truncated bounds
                // and the result is swapped back. This path adds no padding.
                Size rotated = TextMeasurer2.MeasureTextBoxFromSize(context, text, font, new Size((int)bounds.Height, (int)bounds.Width), horizontal, vertical, antiAlias);
                return new Size(rotated.Height, rotated.Width);
            }
            default:
            {
                SizeF measured = string.IsNullOrEmpty(text) ? SizeF.Empty : DrawingUtils.MeasureTextAntiAliasFormat(context, antiAlias, text, font, new StringFormat(StringFormat.GenericTypographic));
                return TextMeasurer2.FitRotatedSize(measured, bounds, Math.Abs(rotation));
            }
        }
    }

    private static Size MeasureHorizontalLayout(RenderContext context, string text, Font font, SizeF bounds, TextAlignment horizontal, TextAlignment vertical, bool antiAlias)
    {
        // Uses the typographic format with trailing spaces counted. Null or empty text gives 0 by
        // 0 without measuring.
        StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
        stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        stringFormat.Alignment = TextMeasurer2.ToStringAlignment(horizontal);
        stringFormat.LineAlignment = TextMeasurer2.ToStringAlignment(vertical);
        SizeF sizeF = string.IsNullOrEmpty(text) ? SizeF.Empty : DrawingUtils.MeasureTextWrapped(context, antiAlias, text, font, bounds, stringFormat);
        int width = DrawingUtils.CeilingToInt((double)sizeF.Width);
        int height = DrawingUtils.CeilingToInt((double)sizeF.Height);
        return new Size(width, height);
    }

    public static SizeF MeasureTextUnbounded(RenderContext context, string text, Font font)
    {
        StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
        // A width of int.MaxValue keeps lines from wrapping; the integer size is handed back as a
        // SizeF.
        SizeF sizeF = context.MeasureString3(text, font, int.MaxValue, stringFormat);
        int width = DrawingUtils.CeilingToInt((double)sizeF.Width);
        int height = DrawingUtils.CeilingToInt((double)sizeF.Height);
        return new SizeF((float)width, (float)height);
    }

    private static SizeF MeasureVisibleSize(RenderContext context, string text, Font font, Size layoutArea)
    {
        SizeF area = new SizeF((float)layoutArea.Width, (float)layoutArea.Height);
        return TextMeasurer2.MeasureVisibleSize(context, text, font, area);
    }

    private static SizeF MeasureVisibleSize(RenderContext context, string text, Font font, SizeF layoutArea)
    {
        layoutArea = new SizeF(layoutArea.Width, layoutArea.Height);
        // The font's line height from the active settings gives the height of empty text and the
        // 1.5-line thresholds used below.
        int lineHeight = DrawingUtils.CeilingToInt((double)context.ActiveSettings().szh(font));
        if (text == null || text.Length == 0)
        {
            return new SizeF(0f, (float)lineHeight);
        }
        // When the whole text fails SheetPattern but its last character matches it, a fixed
        // StringTable string is appended before measuring.
        if (!RegexPatterns.SheetPattern.IsMatch(text) && RegexPatterns.SheetPattern.IsMatch(text.Substring(text.Length - 1)))
        {
            text += StringTable.xjd(-301367945);
        }
        // Text that matches SheetPattern but not RowPattern is measured at a point, without
        // wrapping. A result taller than 1.5 lines is returned as it is.
        if (!RegexPatterns.RowPattern.IsMatch(text) && RegexPatterns.SheetPattern.IsMatch(text))
        {
            SizeF result = context.MeasureString5(text, font, new PointF(0f, 0f), new StringFormat(StringFormatFlags.MeasureTrailingSpaces));
            if ((double)result.Height > (double)lineHeight * 1.5)
            {
                return result;
            }
            // A single line is measured between two copies of a marker, and twice the marker's own
            // width is removed, leaving the text's width. If that width is not positive, a fifth
            // of the line height is used instead. Both recursive calls pass through this method
            // again with an unbounded area.
            string marker = StringTable.xjd(-300959710);
            string wrapped = marker + text + marker;
            SizeF unbounded = new SizeF(int.MaxValue, int.MaxValue);
            SizeF markerSize = TextMeasurer2.MeasureVisibleSize(context, marker, font, unbounded);
            SizeF wrappedSize = TextMeasurer2.MeasureVisibleSize(context, wrapped, font, unbounded);
            return new SizeF((double)(wrappedSize.Width - 2f * markerSize.Width) > 0.0 ? (wrappedSize.Width - 2f * markerSize.Width) : ((float)lineHeight / 5f), result.Height);
        }
        else
        {
            // Otherwise the text is measured wrapped in the layout area, and its right edge is
            // found by drawing it.
            StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
            stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            SizeF measured = context.MeasureString4(text, font, layoutArea, stringFormat);
            bool appended = false;
            // A result under 1.5 lines gets a fixed string appended and one line height of extra
            // width. The appended flag then switches the pixel scan below to a single row.
            if ((double)measured.Height < (double)lineHeight * 1.5)
            {
                text += StringTable.xjd(-301367945);
                layoutArea.Width += (float)lineHeight;
                measured = context.MeasureString4(text, font, layoutArea, stringFormat);
                appended = true;
            }
            int height = DrawingUtils.CeilingToInt((double)measured.Height);
            // Results under one pixel in either direction are returned as measured, without
            // drawing.
            if (height < 1 || measured.Width < 1f)
            {
                return measured;
            }
            // The scan bitmap is a tenth of the measured width but at least 10 pixels, for example
            // 25 for a width of 250. The text is drawn so that its right end lands inside the
            // bitmap.
            int bitmapWidth = (int)((double)measured.Width * 0.1);
            if (bitmapWidth < 10)
            {
                bitmapWidth = 10;
            }
            Bitmap bitmap = new Bitmap(bitmapWidth, height);
            Graphics graphics = Graphics.FromImage(bitmap);
            float visibleWidth = DrawingUtils.CeilingToInt((double)measured.Width);
            if (!appended)
            {
                graphics.Clear(Color.White);
                RectangleF layoutRectangle = new RectangleF((float)bitmapWidth - visibleWidth, 0f, visibleWidth, (float)height);
                graphics.DrawString(text, font, Brushes.Black, layoutRectangle, stringFormat);
                // Columns are walked from the right. Each all-white column takes one off
                // visibleWidth; the first column that has a pixel with a red channel below 255 in
                // any row undoes that step and stops the walk. For example, a width of 120 with 3
                // blank columns at the right yields 117.
                for (int column = bitmapWidth - 1; column >= 0; column--)
                {
                    visibleWidth -= 1f;
                    int row;
                    for (row = 0; row < height; row++)
                    {
                        Color pixel = bitmap.GetPixel(column, row);
                        if (pixel.R != 255)
                        {
                            break;
                        }
                    }
                    if (row < height)
                    {
                        visibleWidth += 1f;
                        break;
                    }
                }
            }
            else
            {
                graphics.Clear(Color.White);
                graphics.DrawString(text, font, Brushes.Black, (float)bitmapWidth - visibleWidth, 0f, stringFormat);
                // Only the pixel row at half the line height is checked, and the column where ink
                // is found is also counted off before the loop stops.
                for (int column = bitmapWidth - 1; column >= 0; column--)
                {
                    visibleWidth -= 1f;
                    Color pixel = bitmap.GetPixel(column, lineHeight / 2);
                    if (pixel.R != 255)
                    {
                        break;
                    }
                }
            }
            if (bitmap != null)
            {
                bitmap.Dispose();
            }
            if (graphics != null)
            {
                graphics.Dispose();
            }
            // If more blank columns were counted than the width held, the value is negative and
            // the measured width is used instead.
            if (visibleWidth < 0f)
            {
                visibleWidth = measured.Width;
            }
            return new SizeF(visibleWidth, (float)height);
        }
    }

    /// <summary>
    /// Only the listed values map to Near or Far; azpd and every value not listed give Center.
    /// </summary>
    public static StringAlignment ToStringAlignment(TextAlignment alignment)
    {
        if (alignment == TextAlignment.azpd)
        {
            return StringAlignment.Center;
        }
        if (alignment == TextAlignment.azph || alignment == TextAlignment.azpi)
        {
            return StringAlignment.Near;
        }
        if ((int)alignment == 0 || alignment == TextAlignment.azpg)
        {
            return StringAlignment.Far;
        }
        return StringAlignment.Center;
    }

    public static float MeasureMaxLineWidth(RenderContext context, string text, Font font)
    {
        // Splits the text on CellRefPattern, measures each piece on its own and returns the widest
        // width. MeasureMaxLineWidthF does the same with the unwrapped typographic measurement.
        string[] lines = RegexPatterns.CellRefPattern.Split(text);
        float result = 0f;
        for (int i = 0; i < lines.Length; i++)
        {
            Size size = TextMeasurer2.MeasureTextSize(context, lines[i], font);
            if ((float)size.Width > result)
            {
                result = (float)size.Width;
            }
        }
        return result;
    }

    public static float MeasureMaxLineWidthF(RenderContext context, string text, Font font)
    {
        string[] lines = RegexPatterns.CellRefPattern.Split(text);
        float result = 0f;
        for (int i = 0; i < lines.Length; i++)
        {
            SizeF sizeF = TextMeasurer2.MeasureTextUnbounded(context, lines[i], font);
            if (sizeF.Width > result)
            {
                result = sizeF.Width;
            }
        }
        return result;
    }

    public static SizeF MeasureTextPadding(RenderContext context, string text, Font font)
    {
        // Returns the difference between the plain measured size and the inked size found by
        // MeasureVisibleSize, that is, the space the plain measurement includes beyond the visible
        // text.
        Size unbounded = new Size(int.MaxValue, int.MaxValue);
        Size fullSize = TextMeasurer2.MeasureTextSize(context, text, font);
        SizeF visibleSize = TextMeasurer2.MeasureVisibleSize(context, text, font, unbounded);
        return new SizeF((float)(fullSize.Width - visibleSize.Width), (float)(fullSize.Height - visibleSize.Height));
    }

    public static Size MeasureTextFromSize(RenderContext context, string text, int rotation, Font font, Size bounds, TextAlignment horizontal, TextAlignment vertical, bool antiAlias)
    {
        SizeF area = new SizeF((float)bounds.Width, (float)bounds.Height);
        return TextMeasurer2.MeasureText(context, text, rotation, font, area, horizontal, vertical, antiAlias);
    }

    public static Size MeasureTextLayoutFromSize(RenderContext context, string text, int rotation, Font font, Size bounds, TextAlignment horizontal, TextAlignment vertical, bool antiAlias)
    {
        SizeF area = new SizeF((float)bounds.Width, (float)bounds.Height);
        return TextMeasurer2.MeasureTextLayout(context, text, rotation, font, area, horizontal, vertical, antiAlias);
    }

    public static Size MeasureTextBoxFromSize(RenderContext context, string text, Font font, Size bounds, TextAlignment horizontal, TextAlignment vertical, bool antiAlias)
    {
        SizeF area = new SizeF((float)bounds.Width, (float)bounds.Height);
        return TextMeasurer2.MeasureHorizontalLayout(context, text, font, area, horizontal, vertical, antiAlias);
    }

    public static void DrawRotatedText(RenderContext context, string text, Font font, Color color, float x, float y, float width, float height, TextDirectionType direction)
    {
        // Draws the stacked layout of MeasureText's 255 case: columns of rowsPerColumn
        // reference-sized cells, filled top to bottom. Columns advance to the right, or, for
        // RightToLeft, start at the right edge and move left. Characters beyond the columns that
        // fit are not drawn.
        Size charSize = TextMeasurer2.MeasureTextSize(context, StringTable.xjd(-301457173), font);
        int rowsPerColumn = (int)(height / (float)charSize.Height);
        int columnCount = (int)(width / (float)charSize.Width);
        Brush brush = new SolidBrush(color);
        try
        {
            float left = x;
            if (direction == TextDirectionType.RightToLeft)
            {
                left = x + width - (float)charSize.Width;
            }
            float top = y;
            for (int column = 0; column < columnCount; column++)
            {
                top = y;
                // The last, partly filled column is centred vertically. With 7 characters and 3
                // rows per column, column 2 holds one character and starts (3 - 1) * height / 2,
                // one cell, lower; the integer division drops half pixels.
                if (column != 0 && rowsPerColumn > 0 && column == text.Length / rowsPerColumn)
                {
                    int remainder = text.Length % rowsPerColumn;
                    if (remainder != 0)
                    {
                        top = y + (rowsPerColumn - remainder) * charSize.Height / 2;
                    }
                }
                for (int row = 0; row < rowsPerColumn; row++)
                {
                    int index = column * rowsPerColumn + row;
                    if (index >= text.Length)
                    {
                        break;
                    }
                    string character = text.Substring(index, 1);
                    SizeF characterSize = context.MeasureString8(character, font);
                    // Characters for which CharClassifier.ahaf holds are drawn turned 90 degrees
                    // about the cell centre. Other characters stay upright and are centred across
                    // the cell using their own measured width.
                    if (CharClassifier.ahaf(character[0]))
                    {
                        GraphicsState state = context.Save();
                        context.TranslateTransform(left + (float)charSize.Width / 2f, top + (float)charSize.Height / 2f);
                        context.RotateTransform(90f);
                        context.DrawString(character, font, brush, -(float)charSize.Width / 2f, -(float)charSize.Height / 2f);
                        // Restoring the saved state undoes the translate and rotate before the
                        // next character is drawn.
                        context.RestoreState(state);
                    }
                    else
                    {
                        context.DrawString(character, font, brush, left - (characterSize.Width - (float)charSize.Width) / 2f, top);
                    }
                    top += (float)charSize.Height;
                }
                if (direction == TextDirectionType.RightToLeft)
                {
                    left -= (float)charSize.Width;
                }
                else
                {
                    left += (float)charSize.Width;
                }
            }
        }
        finally
        {
            brush.Dispose();
        }
    }
}
