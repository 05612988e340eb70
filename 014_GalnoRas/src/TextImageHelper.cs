/*
 * Text-image helpers built on System.Drawing, all producing or reading PNG bytes. MeasureText and
 * RenderTextToPng turn the text into a GraphicsPath and use the path's bounds as its size.
 * FitFontSize and MeasureLines call MeasureText for every line. ApplyOpacity and RotateImage
 * decode byte arrays, draw onto a new bitmap and return PNG bytes. Both return the input array
 * unchanged when the adjustment is zero, and ApplyOpacity does so for negative values too.
 * GetImageSize reports the pixel size of encoded image bytes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Font = GalnoRas.Conversion.Options.Convert.Font;

/// <summary>
/// Measures, renders and transforms text images.
/// </summary>
internal static class TextImageHelper
{
    public static SizeF MeasureText(string text, Font font)
    {
        System.Drawing.Font drawingFont = FontManager.CreateFont(font);
        using (var path = new GraphicsPath())
        {
            // Typographic format drops the extra padding GDI+ adds by default, so the bounds fit
            // the glyph outlines closely.
            path.AddString(text, drawingFont.FontFamily, (int)drawingFont.Style, drawingFont.Size, Point.Empty, StringFormat.GenericTypographic);
            RectangleF bounds = path.GetBounds();
            return new SizeF(bounds.Width, bounds.Height);
        }
    }

    public static byte[] RenderTextToPng(string text, Font font, string color)
    {
        System.Drawing.Font drawingFont = FontManager.CreateFont(font);
        float margin = 1f;
        using (var path = new GraphicsPath())
        {
            path.AddString(text, drawingFont.FontFamily, (int)drawingFont.Style, drawingFont.Size, Point.Empty, StringFormat.GenericTypographic);
            RectangleF bounds = path.GetBounds();
            // The bitmap size truncates the bounds, so bounds 40.7 by 12.3 give a 40 by 12 bitmap.
            using (Bitmap bitmap = DocumentLoader2.CreateBitmapWithSize((int)bounds.Width, (int)bounds.Height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (var brush = new SolidBrush(ColorTranslator.FromHtml(color)))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.Clear(Color.Transparent);
                // The shift moves the path's top-left bounds corner, plus a 1-pixel margin, to the
                // origin. With bounds.X = 2.5 the path moves left by 3.5.
                graphics.TranslateTransform(-(bounds.X + margin), -(bounds.Y + margin));
                graphics.FillPath(brush, path);
                using (var output = new MemoryStream())
                {
                    bitmap.Save(output, ImageFormat.Png);
                    return output.ToArray();
                }
            }
        }
    }

    public static byte[] ApplyOpacity(byte[] data, float opacity)
    {
        if (opacity > 0f)
        {
            using (var input = new MemoryStream(data))
            {
                using (Bitmap source = DocumentLoader2.LoadBitmap(input))
                using (Bitmap result = DocumentLoader2.CreateBitmapWithSize(source.Width, source.Height))
                {
                using (Graphics graphics = Graphics.FromImage(result))
                {
                    var matrix = new ColorMatrix();
                    // Matrix33 scales alpha by 1 - opacity, so opacity works as an amount of
                    // fading. With 0.3 every pixel keeps 70% of its alpha, and with 1 the image
                    // becomes fully transparent.
                    matrix.Matrix33 = 1f - opacity;
                    var attributes = new ImageAttributes();
                    attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                    graphics.DrawImage(source, new Rectangle(0, 0, result.Width, result.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
                }

                byte[] bytes;
                using (var output = new MemoryStream())
                {
                    result.Save(output, ImageFormat.Png);
                    bytes = output.ToArray();
                }
                return bytes;
                }
            }
        }

        return data;
    }

    public static byte[] RotateImage(byte[] data, float angle)
    {
        // Only a nonzero angle is drawn; 0 returns the original bytes without re-encoding.
        if (angle > 0f || angle < 0f)
        {
            using (var input = new MemoryStream(data))
            {
                using (Bitmap source = DocumentLoader2.LoadBitmap(input))
                {
                float height = source.Height;
                float width = source.Width;
                double radians = Math.PI * angle * -1d / 180d;
                double heightSin = height * Math.Abs(Math.Sin(radians));
                double heightCos = height * Math.Abs(Math.Cos(radians));
                double widthCos = width * Math.Abs(Math.Cos(radians));
                double widthSin = width * Math.Abs(Math.Sin(radians));
                // The new size is the bounding box of the rotated rectangle. For 100 by 50 at 90
                // degrees, |sin| = 1 and |cos| is about 0, giving 50 by 100. The sign applied to
                // the radians does not matter because only absolute sine and cosine are used.
                double newWidth = widthCos + heightSin;
                double newHeight = widthSin + heightCos;
                using (Bitmap result = DocumentLoader2.CreateBitmapWithSize((int)newWidth, (int)newHeight))
                {
                using (Graphics graphics = Graphics.FromImage(result))
                {
                    // Rotation is about the new bitmap's center. The source is drawn offset so
                    // that it is centered there: the 100 by 50 example draws at (-25, 25).
                    graphics.TranslateTransform(result.Width / 2f, result.Height / 2f);
                    graphics.RotateTransform(angle);
                    graphics.TranslateTransform(-(float)result.Width / 2f, -(float)result.Height / 2f);
                    graphics.DrawImage(source, ((float)newWidth - width) / 2f, ((float)newHeight - height) / 2f, width, height);
                }

                byte[] bytes;
                using (var output = new MemoryStream())
                {
                    result.Save(output, ImageFormat.Png);
                    bytes = output.ToArray();
                }
                return bytes;
                }
                }
            }
        }

        return data;
    }

    public static SizeF GetImageSize(byte[] data)
    {
        using (var input = new MemoryStream(data))
        {
            using (Bitmap bitmap = DocumentLoader2.LoadBitmap(input))
            {
                return new SizeF(bitmap.Width, bitmap.Height);
            }
        }
    }

    public static float FitFontSize(SizeF size, string[] lines, Font font)
    {
        // The longest line is chosen by character count, and the first one wins a tie. It alone is
        // measured for each size.
        int longestIndex = 0;
        int longestLength = 0;
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            if (line.Length > longestLength)
            {
                longestLength = line.Length;
                longestIndex = i;
            }
        }

        Font candidate = null;
        // Sizes grow one point at a time from 18. The loop stops at the first size where the
        // longest line's width plus one line height per line plus 40 reaches the diagonal, for
        // example 500 on a 300 by 400 page. That size is returned, or 180 if no size reaches the
        // limit.
        for (int fontSize = 18; fontSize <= 180; fontSize++)
        {
            candidate = new Font(font.FamilyName, fontSize);
            candidate.Bold = font.Bold;
            candidate.Italic = font.Italic;
            candidate.Underline = font.Underline;
            SizeF textSize = MeasureText(lines[longestIndex], candidate);
            // The page diagonal is used because the text is later rotated; 40 is the padding and
            // each line's height is reserved on the left side of the check.
            double available = Math.Sqrt((double)(size.Width * size.Width + size.Height * size.Height));
            if (textSize.Width + textSize.Height * lines.Length + 40f >= available)
            {
                break;
            }
        }

        if (candidate == null)
        {
            return 30f;
        }
        return candidate.Size;
    }

    public static SizeF MeasureLines(string[] lines, Font font)
    {
        SizeF largest = new SizeF(0f, 0f);
        foreach (string line in lines)
        {
            SizeF lineSize = MeasureText(line, font);
            if (lineSize.Width > largest.Width)
            {
                largest = lineSize;
            }
        }
        // The result is the widest line's width by that line's height times the line count. An
        // empty array gives 0 by 0.
        return new SizeF(largest.Width, largest.Height * lines.Length);
    }
}
