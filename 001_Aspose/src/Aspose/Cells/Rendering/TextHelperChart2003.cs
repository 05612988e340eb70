/*
 * Measures chart text and draws stacked text. The border-size methods return the box a string
 * occupies at a given rotation. 0 and 90 degrees are measured directly, with 90 handled by
 * swapping the layout and then the result. 255 means characters stacked in fixed cells, and any
 * other angle is measured flat and turned into a rotated bounding box by GetTranslateSize. The
 * Exact variants use the typographic format, while GetVeryExactTextSize renders text to a bitmap
 * and trims blank pixel columns.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;


namespace Aspose.Cells.Rendering
{
    internal struct TextHelperChart2003
    {
        public static Size GetTextBorderSize(AbstractGraphics g, string text, int rotation, Font font, SizeF layoutArea, TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, bool isCallByPdf)
        {
            return GetTextBorderSize(g, text, rotation, font, layoutArea, horizontalAlignment, verticalAlignment, null, isCallByPdf);


        }

        /// <summary>
        /// When a title is given, twice its TextSpan is added to the height in every branch except
        /// the stacked one.
        /// </summary>
        public static Size GetTextBorderSize(AbstractGraphics g, string text, int rotation, Font font, SizeF layoutArea, TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, TitleRender2003 title, bool isCallByPdf)
        {
            switch (Math.Abs(rotation))
            {
                case 0:
                    {
                        Size textSize = GetTextSize(g, text, font, layoutArea, horizontalAlignment, verticalAlignment, isCallByPdf);
                        if (title != null)
                        {
                            textSize.Height += 2 * title.TextSpan;
                        }
                        return textSize;
                    }
                // Layout width and height are swapped so wrapping follows the rotated direction.
                // The title span is added to the unrotated height, so after the final swap it
                // widens the result.
                case 90:
                    {
                        Size textSize = GetTextSize(g, text, font, new SizeF((int)layoutArea.Height, (int)layoutArea.Width), horizontalAlignment, verticalAlignment, isCallByPdf);
                        if (title != null)
                        {
                            textSize.Height += 2 * title.TextSpan;
                        }
                        return new Size(textSize.Height, textSize.Width);

                    }
                // Value 255 means stacked text: each character takes one cell the size of a
                // measured "H". colNumber counts the cells that fit down the layout and rowNumber
                // the cells across. Example: a 100×60 layout with 10×20 cells gives colNumber 3
                // and rowNumber 10; 7 characters need 3 columns, so the size is 30×60. A layout
                // smaller than one cell yields 0×0.
                case 255:
                    {
                        Size wSize = GetTextSize(g, "H", font);
                        if (layoutArea.Width < wSize.Width || layoutArea.Height < wSize.Height)
                        {
                            return new Size(0, 0);
                        }

                        int w = 0, h = 0, colNumber = (int)(layoutArea.Height / wSize.Height), rowNumber = (int)(layoutArea.Width / wSize.Width),
                            rows = (int)Math.Ceiling((float)text.Length / colNumber);
                        // The text fits in a single column, one cell per character. Empty text
                        // gives zero height with one cell of width.
                        if (colNumber >= text.Length)
                        {
                            h = text.Length * wSize.Height;
                            w = wSize.Width;
                            return new Size(w, h);
                        }
                        else
                        {
                            // Columns beyond those that fit across the layout are left out of the
                            // width.
                            if (rows > rowNumber)
                            {
                                w = wSize.Width * rowNumber;
                            }
                            else
                            {
                                w = wSize.Width * rows;
                            }
                            h = wSize.Height * colNumber;
                            return new Size(w, h);
                        }
                    }
            }

            // Any other angle is measured on one line with the typographic format, then converted
            // to a rotated bounding box.
            SizeF aSize = String.IsNullOrEmpty(text) ? SizeF.Empty : UtilDrawing.MeasureString(g, isCallByPdf, text, font, new StringFormat(StringFormat.GenericTypographic));

            if (title != null)
            {
                aSize.Height += 2 * title.TextSpan;
            }
            return GetTranslateSize(aSize, layoutArea, Math.Abs(rotation));
        }

        /// <summary>
        /// Null or empty text measures as zero. Trailing spaces count toward the width, and results
        /// are rounded up to whole pixels.
        /// </summary>
        private static Size GetTextSize(AbstractGraphics g, string text, Font font, SizeF layoutArea, TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, bool isCallByPdf)
        {
            if (String.IsNullOrEmpty(text))
            {
                return Size.Empty;
            }
            StringFormat format = new StringFormat
            {
                Alignment = GetStringAlignment(horizontalAlignment),
                LineAlignment = GetStringAlignment(verticalAlignment)
            };
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            SizeF size = g.MeasureString(text, font, layoutArea, format);
            int width = UtilDrawing.ToCeilingInt(size.Width);
            int height = UtilDrawing.ToCeilingInt(size.Height);
            return new Size(width, height);
        }

        /// <summary>
        /// Computes the bounding box of the text rotated by the angle modulo 90, so 135 behaves
        /// like 45. Width is clamped first, then height, each keeping the aspect ratio. Example:
        /// 100×20 at 30° gives 96.6×67.3; with a layout 80 wide it scales to 80×55.75, which rounds
        /// up to 80×56.
        /// </summary>
        private static Size GetTranslateSize(SizeF textSize, SizeF layoutArea, int rotation)
        {
            double rotationRad = Math.Abs(rotation % 90) / 180.0 * Math.PI;

            double width2 = textSize.Width * Math.Cos(rotationRad) + textSize.Height * Math.Sin(rotationRad);
            double height2 = textSize.Width * Math.Sin(rotationRad) + textSize.Height * Math.Cos(rotationRad);
            if (width2 > layoutArea.Width)
            {
                height2 = layoutArea.Width * height2 / width2;
                width2 = layoutArea.Width;
            }
            if (height2 > layoutArea.Height)
            {
                width2 = layoutArea.Height * width2 / height2;
                height2 = layoutArea.Height;
            }
            return new Size(UtilDrawing.ToCeilingInt(width2), UtilDrawing.ToCeilingInt(height2));
        }

        /// <summary>
        /// Unbounded measurement with the default string format, which adds GDI+ padding that the
        /// typographic format leaves out. GetDifferenceTextSize relies on that gap.
        /// </summary>
        internal static Size GetTextSize(AbstractGraphics g, string text, Font font)
        {
            SizeF size = g.MeasureString(text, font);
            int width = UtilDrawing.ToCeilingInt(size.Width);
            int height = UtilDrawing.ToCeilingInt(size.Height);
            return new Size(width, height);
        }

        /// <summary>
        /// Same dispatch as GetTextBorderSize, but with the typographic format at 0 and 90 degrees
        /// and no title or stacked case. A rotation of 255 therefore goes through GetTranslateSize
        /// like any other angle.
        /// </summary>
        public static Size GetExactTextBorderSize(AbstractGraphics g, string text, int rotation, Font font, SizeF layoutArea, TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, bool isCallByPdf)
        {
            switch (Math.Abs(rotation))
            {
                case 0:
                    {
                        Size textSize = GetExactTextSize(g, text, font, layoutArea, horizontalAlignment, verticalAlignment, isCallByPdf);
                        return textSize;
                    }
                case 90:
                    {
                        // Passing a Size here selects the Size overload in the Size region, which
                        // converts it back to SizeF.
                        Size textSize = GetExactTextSize(g, text, font, new Size((int)layoutArea.Height, (int)layoutArea.Width), horizontalAlignment, verticalAlignment, isCallByPdf);
                        return new Size(textSize.Height, textSize.Width);
                    }
            }
            SizeF aSize = String.IsNullOrEmpty(text) ? SizeF.Empty : UtilDrawing.MeasureString(g, isCallByPdf, text, font, new StringFormat(StringFormat.GenericTypographic));
            return GetTranslateSize(aSize, layoutArea, Math.Abs(rotation));
        }

        private static Size GetExactTextSize(AbstractGraphics g, string text, Font font, SizeF layoutArea, TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, bool isCallByPdf)
        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            format.Alignment = GetStringAlignment(horizontalAlignment);
            format.LineAlignment = GetStringAlignment(verticalAlignment);
            SizeF size = String.IsNullOrEmpty(text) ? SizeF.Empty : (UtilDrawing.MeasureString(g, isCallByPdf, text, font, layoutArea, format));
            int width = UtilDrawing.ToCeilingInt(size.Width);
            int height = UtilDrawing.ToCeilingInt(size.Height);
            return new Size(width, height);
        }

        /// <summary>
        /// A width limit of int.MaxValue keeps the text on one line unless it contains line breaks;
        /// both sides are rounded up.
        /// </summary>
        public static SizeF GetExactTextSize(AbstractGraphics g, string text, Font font)
        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            SizeF size = g.MeasureString(text, font, int.MaxValue, format);
            int width = UtilDrawing.ToCeilingInt(size.Width);
            int height = UtilDrawing.ToCeilingInt(size.Height);
            return new SizeF(width, height);
        }

        private static SizeF GetVeryExactTextSize(AbstractGraphics g, string text, Font font, Size layout)
        {
            SizeF layouts = new SizeF(layout.Width, layout.Height);
            return GetVeryExactTextSize(g, text, font, layouts);
        }

        /// <summary>
        /// Gives a pixel-accurate width. It measures with the typographic format, renders the right
        /// end of the text into a small white bitmap and trims blank columns from the right. Empty
        /// text gets zero width and one font line of height.
        /// </summary>
        private static SizeF GetVeryExactTextSize(AbstractGraphics g, string text, Font font, SizeF layout)
        {
            layout = new SizeF(layout.Width, layout.Height);
            int height = UtilDrawing.ToCeilingInt(g.GraphicsTools.Font_GetHeight(font));
            if (text == null || text.Length == 0)
            {
                return new SizeF(0, height);
            }
            Regex linefeedCharacters = new Regex("\\n");
            Regex spacesAndLinefeeds = new Regex(@"^\s{1,}$");
            // Text that ends in whitespace, but is not all whitespace, gets a "|" appended so the
            // trailing blank is followed by ink.
            if (!spacesAndLinefeeds.IsMatch(text) && spacesAndLinefeeds.IsMatch(text.Substring(text.Length - 1)))
                text += "|";
            // All-whitespace text without a line feed. Its width is found by padding it with ten
            // "a" characters on each side and subtracting twice the padding's own width. The
            // recursive calls never re-enter this branch, because the padding has no whitespace. A
            // non-positive difference falls back to one fifth of the line height.
            if (!linefeedCharacters.IsMatch(text) && spacesAndLinefeeds.IsMatch(text))
            {
                SizeF result = g.MeasureString(text, font, new PointF(0, 0), new StringFormat(StringFormatFlags.MeasureTrailingSpaces));
                // A result taller than one and a half lines is returned as measured.
                if (result.Height > height * 1.5f)
                    return result;
                string ext = "aaaaaaaaaa";
                string extText = ext + text + ext;
                SizeF extSize = new SizeF(0x7FFFffff, 0x7FFFffff);
                SizeF extResult = GetVeryExactTextSize(g, ext, font, extSize);
                SizeF extTextResult = GetVeryExactTextSize(g, extText, font, extSize);
                float w = extTextResult.Width - 2 * extResult.Width > 0 ? extTextResult.Width - 2 * extResult.Width : height / 5f;
                return new SizeF(w, result.Height);
            }

            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;

            SizeF retVal = g.MeasureString(text, font, layout, format);
            bool flag = false;
            // Single-line text gets a "|" appended and the layout widened by one line height so
            // the extra character does not wrap. flag records this for the scan below.
            if (retVal.Height < height * 1.5f)
            {
                text += "|";
                layout.Width += height;
                retVal = g.MeasureString(text, font, layout, format);
                flag = true;
            }
            int textHeight = UtilDrawing.ToCeilingInt(retVal.Height);
            // Zero-sized measurements are returned as they are, since a bitmap needs a positive
            // size.
            if (textHeight < 1 || retVal.Width < 1)
            {
                return retVal;
            }
            // The bitmap is 10% of the measured width, at least 10 pixels, and the text is drawn
            // so its right end fills it. Example: a measured width of 50 gives a 10-pixel bitmap,
            // with the text drawn at x = −40.
            int zoomFix = (int)(retVal.Width * 0.1);
            if (zoomFix < 10)
            {
                zoomFix = 10;
            }
            Bitmap bitmap = new Bitmap(zoomFix, textHeight);
            Graphics gp = Graphics.FromImage(bitmap);

            float width = UtilDrawing.ToCeilingInt(retVal.Width);
            // Multi-line case: a column counts as blank only if every pixel in it is white. Width
            // drops by one per column scanned, and the ++ restores the column that holds ink.
            // Example: three blank columns at the right turn 50 into 47.
            if (!flag)
            {
                gp.Clear(Color.White);
                RectangleF r = new RectangleF(zoomFix - width, 0, width, textHeight);
                gp.DrawString(text, font, Brushes.Black, r, format);


                for (int i = zoomFix - 1; i >= 0; i--)
                {
                    width--;
                    int j;
                    for (j = 0; j < textHeight; j++)
                    {
                        if (bitmap.GetPixel(i, j).R != 255)
                        {
                            break;
                        }
                    }
                    if (j < textHeight)
                    {
                        width++;
                        break;
                    }
                }

            }
            else
            {
                // Single-line case: only the middle row of the line is tested. Width drops by one
                // for every column scanned, including the first one with ink, which is not added
                // back.
                gp.Clear(Color.White);
                gp.DrawString(text, font, Brushes.Black, zoomFix - width, 0, format);

                for (int i = zoomFix - 1; i >= 0; i--)
                {
                    width--;
                    int tempR = bitmap.GetPixel(i, height / 2).R;
                    if (tempR != 255)
                    {
                        break;
                    }
                }
            }

            if (bitmap != null)
                bitmap.Dispose();
            if (gp != null)
                gp.Dispose();
            // If every examined column was blank, width can go below zero, and the measured width
            // is used instead.
            if (width < 0)
                width = retVal.Width;
            return new SizeF(width, textHeight);
        }

        /// <summary>
        /// Center maps to Center, Left and Top to Near, None and Right to Far; any other value
        /// defaults to Center.
        /// </summary>
        public static StringAlignment GetStringAlignment(TextAlignmentTypeChart alignment)
        {
            if (alignment == TextAlignmentTypeChart.Center)
            {
                return StringAlignment.Center;
            }
            if (alignment == TextAlignmentTypeChart.Left || alignment == TextAlignmentTypeChart.Top)
            {
                return StringAlignment.Near;
            }
            if (alignment == TextAlignmentTypeChart.None || alignment == TextAlignmentTypeChart.Right)
            {
                return StringAlignment.Far;
            }

            return StringAlignment.Center;

        }

        /// <summary>
        /// Splits the text on runs of whitespace and keeps the widest word by default-format width.
        /// The text must not be null, as Regex.Split rejects null input.
        /// </summary>
        public static float GetMaxWordSize(AbstractGraphics g, string text, Font font)
        {
            Regex regex = new Regex(@"\s+");
            string[] words = regex.Split(text);
            float wordSize = 0;
            for (int i = 0; i < words.Length; i++)
            {
                Size size = GetTextSize(g, words[i], font);
                if (size.Width > wordSize) wordSize = size.Width;
            }
            return wordSize;
        }

        /// <summary>
        /// Same as GetMaxWordSize but with typographic measurement, so the widths exclude GDI+
        /// padding.
        /// </summary>
        public static float GetExactMaxWordSize(AbstractGraphics g, string text, Font font)
        {
            Regex regex = new Regex(@"\s+");
            string[] words = regex.Split(text);
            float wordSize = 0;
            for (int i = 0; i < words.Length; i++)
            {
                SizeF size = GetExactTextSize(g, words[i], font);
                if (size.Width > wordSize) wordSize = size.Width;
            }
            return wordSize;
        }

        /// <summary>
        /// Returns how much larger the default measurement is than the pixel-trimmed one, in both
        /// dimensions. A layout of int.MaxValue avoids wrapping.
        /// </summary>
        public static SizeF GetDifferenceTextSize(AbstractGraphics g, string text, Font font)
        {
            Size layout = new Size(int.MaxValue, int.MaxValue);
            Size size = GetTextSize(g, text, font);
            SizeF exactSize = GetVeryExactTextSize(g, text, font, layout);
            return new SizeF(size.Width - exactSize.Width, size.Height - exactSize.Height);
        }

        #region Size
        public static Size GetTextBorderSize(AbstractGraphics g, string text, int rotation, Font font, Size layoutArea, TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, bool isCallByPdf)
        {
            SizeF layout = new SizeF(layoutArea.Width, layoutArea.Height);
            return GetTextBorderSize(g, text, rotation, font, layout, horizontalAlignment, verticalAlignment, isCallByPdf);

        }
        public static Size GetExactTextBorderSize(AbstractGraphics g, string text, int rotation, Font font, Size layoutArea, TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, bool isCallByPdf)
        {
            SizeF layout = new SizeF(layoutArea.Width, layoutArea.Height);
            return GetExactTextBorderSize(g, text, rotation, font, layout, horizontalAlignment, verticalAlignment, isCallByPdf);
        }

        public static Size GetExactTextSize(AbstractGraphics g, string text, Font font, Size layoutArea, TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, bool isCallByPdf)
        {
            SizeF layout = new SizeF(layoutArea.Width, layoutArea.Height);
            return GetExactTextSize(g, text, font, layout, horizontalAlignment, verticalAlignment, isCallByPdf);
        }
        #endregion

        /// <summary>
        /// Draws text one character per "H"-sized cell, filling each column top to bottom. Despite
        /// the names, rowNumber is the number of characters per column and colNumber the number of
        /// columns. Characters beyond colNumber × rowNumber cells are not drawn.
        /// </summary>
        public static void RenderStackedText(AbstractGraphics g, string text, Font font, Color fontColor, float x, float y, float width, float height, TextDirectionType directoryType)
        {
            Size wSize = GetTextSize(g, "H", font);
            int rowNumber = (int)(height / wSize.Height);
            int colNumber = (int)(width / wSize.Width);


            using (Brush brush = new SolidBrush(fontColor))
            {
                float tempX = x;
                // Right-to-left starts one cell in from the right edge and moves one cell left per
                // column.
                if (directoryType == TextDirectionType.RightToLeft)
                {
                    tempX = x + width - wSize.Width;
                }
                float tempY = y;
                for (int rowIndex = 0; rowIndex < colNumber; rowIndex++)
                {
                    tempY = y;
                    // A partly filled last column, when it is not the only column, is centred
                    // vertically. With 4 cells per column and 10 characters, count is 2 and the
                    // column starts one cell lower.
                    if (rowIndex == colNumber - 1 && rowIndex != 0)
                    {
                        int count = text.Length % rowNumber;
                        if (count != 0)
                        {
                            tempY = y + (rowNumber - count) * wSize.Height / 2;
                        }

                    }
                    for (int colIndex = 0; colIndex < rowNumber; colIndex++)
                    {
                        int index = rowIndex * rowNumber + colIndex;
                        if (index >= text.Length)
                        {
                            break;
                        }
                        string aString = text.Substring(index, 1);
                        SizeF aSize = g.MeasureString(aString, font);
                        // Characters flagged for vertical rotation are turned 90° about the cell
                        // centre, with the graphics state saved and restored around the turn.
                        // Other characters are centred horizontally in the cell by half the
                        // difference between their width and the cell width.
                        if (RenderingUtil.IsCharNeedRotateInVertical(aString[0]))
                        {
                            GraphicsState gs = g.Save();
                            g.TranslateTransform(tempX + wSize.Width / 2f, tempY + wSize.Height / 2f);
                            g.RotateTransform(90);
                            g.DrawString(aString, font, brush, -(float)wSize.Width / 2, -(float)wSize.Height / 2);
                            g.Restore(gs);
                        }
                        else
                        {
                            g.DrawString(aString, font, brush, tempX - (aSize.Width - wSize.Width) / 2, tempY);
                        }

                        tempY += wSize.Height;
                    }
                    if (directoryType == TextDirectionType.RightToLeft)
                    {
                        tempX -= wSize.Width;
                    }
                    else
                    {
                        tempX += wSize.Width;
                    }

                }
            }

        }
    }
}
