/*
 * Static helpers for the renderer: they write drawable content to an image stream, choose and
 * measure fonts, filter bitmap pixels, and convert units, numbers and spreadsheet dates. SaveImage
 * passes its work to SaveImageWithResolution. That method sends XPS, SVG and EMF output to their
 * own writers, and raster formats to RenderBitmap, which draws through DocumentRenderer onto a
 * GDI+ bitmap scaled by the requested resolution. The font helpers (ResolveFont,
 * SubstituteFontNameWith, ResolveFontName) query the FontCatalog provider and fall back step by
 * step when a family cannot render the text. The pixel filters share one pattern: get a working
 * bitmap from RectangleHelper.CreateBitmap, lock it, rewrite each pixel, unlock it and return it.
 * Point/pixel conversions depend on DpiHelper.GetDpi(), and the Arabic pattern field is used by
 * SplitTextRuns.
 */
using System;
using System.Drawing;
using System.Text;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using System.Drawing.Imaging;
using Aspose.Cells.Drawing.Texts;
using System.Text.RegularExpressions;
using System.Collections;
using Aspose.Cells.DigitalSignatures;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Color = System.Drawing.Color;
using FontStyle = System.Drawing.FontStyle;
using StringFormat = System.Drawing.StringFormat;
using Math = System.Math;
using Size = System.Drawing.Size;

internal sealed class DrawingUtils
{
    public DrawingUtils()
    {
    }

    /// <summary>
    /// Regex for one or more characters from the Arabic and Arabic presentation-form ranges.
    /// SplitTextRuns tests each reordered run against it to decide whether to reverse that run's
    /// characters.
    /// </summary>
    private static string ArabicLetterPattern = "(([\u0627-\u064a]|[\u0600-\u06ff]|[\u0750-\u077f]|[\ufb50-\ufbc1]|[\ufbd3-\ufd3f]|[\ufd50-\ufd8f]|[\ufd92-\ufdc7]|[\ufe70-\ufefc]|[\ufdf0-\ufdfc])+)";

    /// <summary>
    /// Convenience overload that passes -1 as the resolution. That value only reaches
    /// SvgOptions.SetResolution on the SVG path; the other paths ignore the resolution argument.
    /// </summary>
    internal static void SaveImage(Stream stream, IDrawable2 drawable, ImageOrPrintOptions options, int width, int height, AbstractTextRenderer renderer)
    {
        SaveImageWithResolution(stream, drawable, options, width, height, -1, renderer);
    }

    /// <summary>
    /// Writes one drawable of width by height pixels to the stream in the format chosen by options,
    /// and leaves the stream at position 0 on each path that finishes writing so the caller can
    /// read it back at once. SaveFormat.Xps is checked before ImageType, so an XPS save format wins
    /// even when an image type is also set. Vector outputs (XPS, SVG) receive the size converted to
    /// points; raster outputs receive it in pixels and RenderBitmap applies the resolution scaling.
    /// </summary>
    internal static void SaveImageWithResolution(Stream stream, IDrawable2 drawable, ImageOrPrintOptions options, int width, int height, int resolution, AbstractTextRenderer renderer)
    {
        if (options.SaveFormat == SaveFormat.Xps)
        {
            // XPS path: the drawable is wrapped in a SizedElement whose page size is in points
            // (100 px at 96 dpi becomes 75 pt), then written and closed before the stream is
            // rewound.
            XpsWriter xpsWriter = new XpsWriter(renderer, stream);
            SizedElement element = new SizedElement(PixelsToPoints(width), PixelsToPoints(height));
            element.SetContent(drawable);
            xpsWriter.Write(element);
            xpsWriter.Close();
            stream.Position = 0L;
            return;
        }
        if (options.ImageType == ImageType.Svg)
        {
            // SVG path: the resolution is copied into the SVG options before the writer is built,
            // so it must be set first for it to take effect in the export.
            SvgOptions svgOptions = options.GetSvgOptions();
            svgOptions.SetResolution(resolution);
            SvgWriter svgWriter = new SvgWriter(renderer, svgOptions);
            SizedElement element = new SizedElement(PixelsToPoints(width), PixelsToPoints(height));
            element.SetContent(drawable);
            svgWriter.Export(element, stream);
            svgWriter.Close();
            stream.Position = 0L;
            return;
        }
        // Remaining image types: EMF variants go to the metafile renderer, TIFF to a page writer,
        // and common raster types and anything else go through RenderBitmap and GDI+ encoding.
        switch (options.ImageType)
        {
            case ImageType.Emf:
            case ImageType.OfficeCompatibleEmf:
                // Both EMF image types share one call; the options object carries the difference
                // between them.
                MetafileRenderer.RenderPageFitted(drawable, stream, options, width, height);
                stream.Position = 0L;
                break;

            case ImageType.Tiff:
                {
                    // TIFF uses a PageWriter created for page index 0; disposing it completes the
                    // file. The stream is not rewound on this path.
                    PageWriter pageWriter = PageWriter.Create(options, 0, false, stream);
                    pageWriter.WriteBitmap(RenderBitmap(drawable, options, width, height, renderer));
                    pageWriter.Dispose();
                    break;
                }
            case ImageType.Bmp:
            case ImageType.Png:
            case ImageType.Gif:
            case ImageType.Jpeg:
                {
                    // The bitmap is disposed in the finally block on both success and failure,
                    // after it has been encoded into the stream.
                    System.Drawing.Bitmap bitmap = RenderBitmap(drawable, options, width, height, renderer);
                    try
                    {
                        // A null bitmap means nothing was rendered; the method returns and leaves
                        // the stream unchanged.
                        if (bitmap == null)
                        {
                            return;
                        }

                        // JPEG goes through a helper that applies options.Quality; the other
                        // raster types use GDI+ Save with the format mapped from the image type.
                        if (options.ImageType == ImageType.Jpeg)
                        {
                            ImageFormatHelper.SaveAsJpeg(bitmap, stream, options.Quality);
                        }
                        else
                        {
                            bitmap.Save(stream, ImageLoader.ToImageFormat(options.ImageType));
                        }

                        stream.Position = 0L;
                    }
                    finally
                    {
                        if (bitmap != null)
                        {
                            ((IDisposable)bitmap).Dispose();
                        }
                    }

                    break;
                }

            // Any image type not listed above is encoded as BMP.
            default:
                {
                    System.Drawing.Bitmap bitmap = RenderBitmap(drawable, options, width, height, renderer);
                    try
                    {
                        if (bitmap == null)
                        {
                            return;
                        }

                        bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                        stream.Position = 0L;
                    }
                    finally
                    {
                        if (bitmap != null)
                        {
                            ((IDisposable)bitmap).Dispose();
                        }
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Rewrites the size fields of an EMF header record in place in a seekable, readable and
    /// writable stream. It reads bounds (offset 8), frame (offset 24), the reference device size in
    /// pixels (offset 72) and in millimeters (offset 80), then derives the device dpi. Bounds and
    /// frame are multiplied by dpi/size, and the device pixel size is divided by the same factor.
    /// Example: 1920 px over 508 mm gives 96 dpi; with width 192 the x scale is 0.5, so a bounds
    /// right of 400 becomes 200 and the device width 1920 becomes 3840.
    /// </summary>
    internal static void ScaleEmfHeaderBounds(Stream stream, int width, int height)
    {
        // Each rectangle holds four little-endian 32-bit values: left, top, right, bottom. The
        // same 16-byte buffer is reused for the frame read.
        stream.Seek((long)8, SeekOrigin.Begin);
        byte[] buffer = new byte[16];
        stream.Read(buffer, 0, 16);
        int boundsLeft = BitConverter.ToInt32(buffer, 0);
        int boundsTop = BitConverter.ToInt32(buffer, 4);
        int boundsRight = BitConverter.ToInt32(buffer, 8);
        int boundsBottom = BitConverter.ToInt32(buffer, 12);
        stream.Seek((long)24, SeekOrigin.Begin);
        stream.Read(buffer, 0, 16);
        int frameLeft = BitConverter.ToInt32(buffer, 0);
        int frameTop = BitConverter.ToInt32(buffer, 4);
        int frameRight = BitConverter.ToInt32(buffer, 8);
        int frameBottom = BitConverter.ToInt32(buffer, 12);
        // The device pixel size and the millimeter size are adjacent 8-byte pairs, so the second
        // Read continues from offset 80 without a seek.
        stream.Seek((long)72, SeekOrigin.Begin);
        byte[] devicePixels = new byte[8];
        stream.Read(devicePixels, 0, 8);
        int devicePixelWidth = BitConverter.ToInt32(devicePixels, 0);
        int devicePixelHeight = BitConverter.ToInt32(devicePixels, 4);
        byte[] deviceMillimeters = new byte[8];
        stream.Read(deviceMillimeters, 0, 8);
        int deviceMillimeterWidth = BitConverter.ToInt32(deviceMillimeters, 0);
        int deviceMillimeterHeight = BitConverter.ToInt32(deviceMillimeters, 4);
        // Pixels per inch is pixels divided by inches, and inches are millimeters divided by 25.4.
        float dpiX = (float)devicePixelWidth / ((float)deviceMillimeterWidth / 25.4f);
        float dpiY = (float)devicePixelHeight / ((float)deviceMillimeterHeight / 25.4f);
        // The scale divides the device dpi by the width and height arguments, so the arguments act
        // as the target pixels-per-inch figures for this rewrite.
        float scaleX = dpiX / (float)width;
        float scaleY = dpiY / (float)height;
        // Writing goes back to offset 8 and covers bounds then frame in one run of eight 4-byte
        // values, because the two rectangles are contiguous. Adding 0.5 before the int cast rounds
        // non-negative values to nearest.
        stream.Seek((long)8, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes((int)((float)boundsLeft * scaleX + 0.5f)), 0, 4);
        stream.Write(BitConverter.GetBytes((int)((float)boundsTop * scaleY + 0.5f)), 0, 4);
        stream.Write(BitConverter.GetBytes((int)((float)boundsRight * scaleX + 0.5f)), 0, 4);
        stream.Write(BitConverter.GetBytes((int)((float)boundsBottom * scaleY + 0.5f)), 0, 4);
        stream.Write(BitConverter.GetBytes((int)((float)frameLeft * scaleX + 0.5f)), 0, 4);
        stream.Write(BitConverter.GetBytes((int)((float)frameTop * scaleY + 0.5f)), 0, 4);
        stream.Write(BitConverter.GetBytes((int)((float)frameRight * scaleX + 0.5f)), 0, 4);
        stream.Write(BitConverter.GetBytes((int)((float)frameBottom * scaleY + 0.5f)), 0, 4);
        // The millimeter size at offset 80 is not rewritten, so the dpi derived from the header
        // changes by the scale factor.
        stream.Seek((long)72, SeekOrigin.Begin);
        stream.Write(BitConverter.GetBytes((int)((float)devicePixelWidth / scaleX + 0.5f)), 0, 4);
        stream.Write(BitConverter.GetBytes((int)((float)devicePixelHeight / scaleY + 0.5f)), 0, 4);
        stream.Position = (long)0;
    }

    /// <summary>
    /// Rasterizes a drawable into a new bitmap whose pixel size is the logical width and height
    /// scaled by options resolution over screen dpi. Example: 192 dpi options on a 96 dpi screen
    /// give factor 2, so 100 by 50 becomes 200 by 100 pixels. The Graphics transform carries the
    /// same factor, so the drawable keeps drawing in logical pixels. The caller owns the returned
    /// bitmap and must dispose it.
    /// </summary>
    internal static System.Drawing.Bitmap RenderBitmap(IDrawable2 drawable, ImageOrPrintOptions options, int width, int height, AbstractTextRenderer renderer)
    {
        System.Drawing.Bitmap result = null;
        System.Drawing.Graphics graphics = null;
        DocumentRenderer documentRenderer = null;
        try
        {
            // The two axes scale separately, so unequal horizontal and vertical resolutions
            // produce non-square pixel scaling.
            float scaleX = options.HorizontalResolution / DpiHelper.GetDpi();
            float scaleY = options.VerticalResolution / DpiHelper.GetDpi();
            int pixelWidth = (int)(width * scaleX + 0.5);
            int pixelHeight = (int)(height * scaleY + 0.5);
            result = new System.Drawing.Bitmap(pixelWidth, pixelHeight, options.PixelFormat);
            graphics = System.Drawing.Graphics.FromImage(result);
            graphics.SmoothingMode = options.SmoothingMode;
            graphics.TextRenderingHint = options.TextRenderingHint;
            graphics.PageUnit = System.Drawing.GraphicsUnit.Pixel;
            // Color.Empty has all ARGB components zero, so the canvas starts fully transparent.
            // Formats without alpha will show whatever that becomes when encoded.
            graphics.Clear(System.Drawing.Color.Empty);
            // The scale transform is applied after Clear, so only the drawing done afterwards is
            // scaled.
            graphics.ScaleTransform(scaleX, scaleY);
            documentRenderer = new DocumentRenderer(renderer);
            documentRenderer.Draw(drawable, graphics);
            // The resolution is stamped on the bitmap so encoders write the requested dpi into the
            // file metadata instead of the default.
            result.SetResolution(options.HorizontalResolution, options.VerticalResolution);
            documentRenderer.Close();
            graphics.Dispose();
        } catch (Exception ex) {
            if (graphics != null)
            {
                graphics.Dispose();
            }
            if (result != null)
            {
                result.Dispose();
            }
            if (documentRenderer != null)
            {
                try
                {
                    documentRenderer.Close();
                }
                catch
                {
                }
            }
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.FileFormat, ex.Message);
        }
        // When CloneResult is set, the caller gets an independent copy from BitmapCloner and the
        // drawn bitmap is disposed here.
        if (options.CloneResult)
        {
            System.Drawing.Bitmap bitmap = BitmapCloner.Clone(result);
            result.Dispose();
            return bitmap;
        }
        return result;
    }

    /// <summary>
    /// Sets the output type in options from the file name's extension, compared without case.
    /// Unknown or missing extensions leave options unchanged. .svg sets ImageType, but .xps sets
    /// SaveFormat, which SaveImageWithResolution checks first. Other extensions are matched by
    /// length and then one distinguishing character before the full string compare; letters with an
    /// empty case, or no case, fall through without change.
    /// </summary>
    public static void SetImageTypeFromExtension(string fileName, ImageOrPrintOptions options)
    {
        // Path.GetExtension includes the leading dot and returns null only for a null file name,
        // so ".BMP" becomes ".bmp" and a name without an extension yields an empty string that
        // matches no case.
        string extension = System.IO.Path.GetExtension(fileName);
        if (extension != null)
        {
            extension = extension.ToLowerInvariant();
        }
        if (extension == ".svg")
        {
            options.ImageType = ImageType.Svg;
        }
        else if (extension == ".xps")
        {
            options.SaveFormat = SaveFormat.Xps;
        }
        else if (extension != null)
        {
            int length = extension.Length;
            switch (length)
            {
                // Four-character extensions are chosen by the letter after the dot, e.g. ".tif" by
                // 't'. ".bmp", ".dib" and ".rle" all map to Bmp.
                case 4:
                    switch (extension[1])
                    {
                        case 'b':
                            if (extension == ".bmp")
                            {
                                options.ImageType = ImageType.Bmp;
                            }

                            break;

                        case 'c':
                            break;

                        case 'd':
                            if (extension == ".dib")
                            {
                                options.ImageType = ImageType.Bmp;
                            }

                            break;

                        case 'e':
                            if (extension == ".emf")
                            {
                                options.ImageType = ImageType.Emf;
                            }

                            break;

                        case 'f':
                            break;

                        case 'g':
                            if (extension == ".gif")
                            {
                                options.ImageType = ImageType.Gif;
                            }

                            break;

                        case 'h':
                            break;

                        case 'i':
                            break;

                        // Both ".jpg" and ".jpe" share the 'j' branch and map to Jpeg.
                        case 'j':
                            if (extension == ".jpg" || extension == ".jpe")
                            {
                                options.ImageType = ImageType.Jpeg;
                            }

                            break;

                        case 'p':
                            if (extension == ".png")
                            {
                                options.ImageType = ImageType.Png;
                            }

                            break;

                        case 'q':
                            break;

                        case 'r':
                            if (extension == ".rle")
                            {
                                options.ImageType = ImageType.Bmp;
                            }
                            break;

                        case 's':
                            break;

                        case 't':
                            if (extension == ".tif")
                            {
                                options.ImageType = ImageType.Tiff;
                            }

                            break;
                    }

                    break;

                // Five-character extensions are chosen by their third character: 'f' for ".jfif",
                // 'i' for ".tiff", 'p' for ".jpeg".
                case 5:
                    switch (extension[2])
                    {
                        case 'f':
                            if (extension == ".jfif")
                            {
                                options.ImageType = ImageType.Jpeg;
                            }

                            break;

                        case 'i':
                            if (extension == ".tiff")
                            {
                                options.ImageType = ImageType.Tiff;
                            }

                            break;

                        case 'p':
                            if (extension == ".jpeg")
                            {
                                options.ImageType = ImageType.Jpeg;
                            }

                            break;
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Maps a dotted extension such as ".PNG" to an image type, comparing without case. The
    /// extension must be non-null because ToLowerInvariant is called on it. Unmatched extensions
    /// return defaultType, except that a Wmf default is replaced by Bmp, so this method never
    /// returns Wmf. ".svg" is not recognized here and falls back to the default.
    /// </summary>
    public static ImageType ParseImageTypeName(string extension, ImageType defaultType)
    {
        string lower = extension.ToLowerInvariant();
        if (lower == ".png")
        {
            return ImageType.Png;
        }

        if (lower == ".emf")
        {
            return ImageType.Emf;
        }

        if (lower == ".gif")
        {
            return ImageType.Gif;
        }

        if (lower == ".jpeg" || lower == ".jpg" || lower == ".jfif" || lower == ".jpe")
        {
            return ImageType.Jpeg;
        }

        if (lower == ".tif" || lower == ".tiff")
        {
            return ImageType.Tiff;
        }

        if (lower == ".bmp" || lower == ".dib" || lower == ".rle")
        {
            return ImageType.Bmp;
        }

        if (defaultType == ImageType.Wmf)
        {
            return ImageType.Bmp;
        }

        return defaultType;
    }

    public static void ProcessPoints(System.Drawing.PointF[] points)
    {
    }

    public static System.Drawing.PointF ClonePoint(System.Drawing.PointF point)
    {
        return new System.Drawing.PointF(point.X, point.Y);
    }

    /// <summary>
    /// Casting after Ceiling or Floor gives the integer bound; values beyond the int range do not
    /// fit the cast.
    /// </summary>
    internal static int CeilingToInt(double value)
    {
        return (int)Math.Ceiling(value);
    }

    internal static int FloorToInt(double value)
    {
        return (int)Math.Floor(value);
    }

    /// <summary>
    /// Adds 0.5 and casts; the cast truncates toward zero, so 2.5 gives 3 and 2.4 gives 2.
    /// </summary>
    internal static int RoundToInt(double value)
    {
        return (int)(value + 0.5);
    }

    /// <summary>
    /// Trims the longer side so the rectangle becomes a square centered inside the original.
    /// Example: X=0, 100 by 40 becomes X=30, 40 by 40. Integer division drops half a pixel when the
    /// difference is odd, and equal sides are left unchanged.
    /// </summary>
    internal static void MakeSquareRectangle(ref Rectangle rect)
    {
        if (rect.Width > rect.Height)
        {
            rect.X += (rect.Width - rect.Height) / 2;
            rect.Width = rect.Height;
        }
        else
        {
            if (rect.Height > rect.Width)
            {
                rect.Y += (rect.Height - rect.Width) / 2;
                rect.Height = rect.Width;
            }
        }
    }

    /// <summary>
    /// Zero and negative sizes both count as empty; position is not considered.
    /// </summary>
    internal static bool IsEmptyRectangle(Rectangle rect)
    {
        return rect.Width <= 0 || rect.Height <= 0;
    }

    /// <summary>
    /// Clamps negative width and height to zero in place without moving the origin.
    /// </summary>
    internal static void ClampRectangleSize(ref Rectangle rect)
    {
        if (rect.Width < 0)
        {
            rect.Width = 0;
        }

        if (rect.Height < 0)
        {
            rect.Height = 0;
        }
    }

    public static float KeepSize(float value)
    {
        return value;
    }

    /// <summary>
    /// Converts pixels at the current screen dpi to typographic points (72 per inch); at 96 dpi, 96
    /// px is 72 pt. The reverse helpers below use the same ratio inverted.
    /// </summary>
    public static float PixelsToPoints(float pixels)
    {
        return pixels * 72f / DpiHelper.GetDpi();
    }

    public static float PixelsToPointsDouble(double pixels)
    {
        return (float)(pixels * 72.0 / DpiHelper.GetDpi());
    }

    public static float PointsToPixelsDouble(double points)
    {
        return (float)(points * DpiHelper.GetDpi() / 72.0);
    }

    public static float PointsToPixels(float points)
    {
        return points * DpiHelper.GetDpi() / 72f;
    }

    /// <summary>
    /// Rounds each field on its own by adding 0.5 and truncating, so the right edge is X plus a
    /// rounded width rather than a rounded right edge. Example: X 0.6, width 1.6 gives X 1, width
    /// 2.
    /// </summary>
    public static RectangleF RoundRectangleF(RectangleF rect)
    {
        int x = (int)(rect.X + 0.5);
        int y = (int)(rect.Y + 0.5);
        int width = (int)(rect.Width + 0.5);
        int height = (int)(rect.Height + 0.5);
        return new RectangleF((float)x, (float)y, (float)width, (float)height);
    }

    internal static RectangleF ToRectangleF(Rectangle rect)
    {
        return new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
    }

    internal static SizeF ToSizeF(Size size)
    {
        return new SizeF((float)size.Width, (float)size.Height);
    }

    internal static Size CloneSize(Size size)
    {
        return new Size(size.Width, size.Height);
    }

    internal static SizeF CloneSizeF(SizeF size)
    {
        return new SizeF(size.Width, size.Height);
    }

    internal static RectangleF CloneRectangleF(RectangleF rect)
    {
        return new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
    }

    internal static Rectangle CloneRectangle(Rectangle rect)
    {
        return new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
    }

    /// <summary>
    /// Negative inputs are treated as zero; Math.Log10(0) is negative infinity, and values between
    /// 0 and 1 give negative logs.
    /// </summary>
    internal static double Log10Safe(double value)
    {
        if (value < 0)
        {
            value = 0;
        }
        return Math.Log10(value);
    }

    internal static double PowerOfTen(double exponent)
    {
        return Math.Pow(10, exponent);
    }

    /// <summary>
    /// Returns one plus the number of characters after the current culture's decimal separator in
    /// the value's plain decimal form. It is used as a rounding precision by the add and subtract
    /// helpers. Example: 3.25 gives 3 and 42 gives 1. Values that double.ToString writes in
    /// exponent form are first expanded to plain decimals, so 1E-05 becomes 0.00001 and gives 6.
    /// </summary>
    internal static int GetSignificantDigits(double value)
    {
        string digits;
        // Both the separator lookup and value.ToString() follow the current culture, so the
        // separator searched for matches the one in the text.
        char decimalSeparator = Convert.ToChar(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
        int count = 1;
        digits = string.Empty;
        // Exponent notation is detected by an 'E' or 'e' after the first character. Index 0 is
        // ruled out because a number cannot begin with the exponent marker.
        string text = value.ToString();
        int upperExponentIndex = text.IndexOf('E');
        int lowerExponentIndex = text.IndexOf('e');
        if (upperExponentIndex > 0 || lowerExponentIndex > 0)
        {
            string[] parts;
            if (upperExponentIndex <= 0)
            {
                parts = text.Split(new char[] { 'e' });
            }
            else
            {
                parts = text.Split(new char[] { 'E' });
            }
            // The minus sign is dropped so the mantissa holds only digits and the separator; the
            // sign does not affect the digit count.
            if (parts[0][0] == '-')
            {
                parts[0] = parts[0].Substring(1);
            }
            // The separator position in the mantissa decides which expansion branch runs: a
            // mantissa without a separator is a bare digit string, while one like "1.5" has its
            // separator removed first.
            int separatorIndex = parts[0].IndexOf(decimalSeparator);
            int exponent = Math.Abs(Convert.ToInt32(parts[1]));
            // Mantissa without a separator, e.g. "1" from 1E-05.
            if (separatorIndex <= 0)
            {
                digits = parts[0];
                if (parts[1][0] == '-')
                {
                    // For a negative exponent, shift is how many zeros must be added in front so
                    // the decimal point can sit after a single leading digit. With digits "1" and
                    // exponent 5, shift is 5, giving "000001" and then "0.00001".
                    int shift = exponent - (digits.Length - 1);
                    if (shift <= 0)
                    {
                        if (shift < 0)
                        {
                            // A negative shift means the exponent is smaller than the digit count,
                            // so the separator is inserted inside the existing digits instead of
                            // padding.
                            digits = string.Concat(digits.Substring(0, digits.Length + shift), decimalSeparator.ToString(), digits.Substring(digits.Length + shift));
                        }
                    }
                    else
                    {
                        while (shift > 0)
                        {
                            digits = string.Concat("0", digits);
                            shift--;
                        }
                        digits = string.Concat(digits[0].ToString(), decimalSeparator.ToString(), digits.Substring(1));
                    }
                }
                else
                {
                    // A positive exponent only appends zeros, so the result has no separator and
                    // the final count stays 1; 1E+20 gives 1.
                    while (exponent > 0)
                    {
                        digits = string.Concat(digits, "0");
                        exponent--;
                    }
                }
            }
            else
            {
                // Mantissa with a separator: it is removed and the digits joined, so "1.5" becomes
                // "15". The shift below uses separatorIndex to account for the digits that were in
                // front of the separator.
                digits = string.Concat(parts[0].Substring(0, separatorIndex), parts[0].Substring(separatorIndex + 1));
                if (parts[1][0] == '-')
                {
                    // Example 1.5E-05: separatorIndex 1, exponent 5, shift 5; five zeros make
                    // "0000015", then "0.000015", which gives 7.
                    int shift = exponent - (separatorIndex - 1);
                    if (shift <= 0)
                    {
                        if (shift < 0)
                        {
                            digits = string.Concat(digits.Substring(0, separatorIndex + shift), decimalSeparator.ToString(), digits.Substring(separatorIndex + shift));
                        }
                    }
                    else
                    {
                        while (shift > 0)
                        {
                            digits = string.Concat("0", digits);
                            shift--;
                        }
                        digits = string.Concat(digits[0].ToString(), decimalSeparator.ToString(), digits.Substring(1));
                    }
                }
                else
                {
                    while (exponent > 0)
                    {
                        digits = string.Concat(digits, "0");
                        exponent--;
                    }
                }
            }
            text = digits;
        }
        // The count starts at 1 and adds one per character after the separator; a separator at
        // index 0 or missing adds nothing.
        int dotIndex = text.IndexOf(decimalSeparator, 0);
        if (dotIndex > 0)
        {
            for (int i = dotIndex + 1; i < text.Length; i++)
            {
                count++;
            }
        }
        return count;
    }

    internal static int GetMaxSignificantDigits(double first, double second)
    {
        return GetMaxDigitsOfArray(new double[] { first, second });
    }

    /// <summary>
    /// Returns the largest significant-digit count among the values, or 0 for an empty array.
    /// </summary>
    internal static int GetMaxDigitsOfArray(double[] values)
    {
        int max = 0;
        for (int i = 0; i < (int)values.Length; i++)
        {
            int digits = GetSignificantDigits(values[i]);
            if (digits > max)
            {
                max = digits;
            }
        }
        return max;
    }

    /// <summary>
    /// Subtracts, then rounds to the larger digit count of the two operands to remove binary noise.
    /// Example: 0.3 - 0.1 has counts 2 and 2, so the raw difference is rounded to 2 decimals and
    /// gives 0.2.
    /// </summary>
    internal static double SubtractWithPrecision(double first, double second)
    {
        int firstDigits = GetSignificantDigits(first);
        int secondDigits = GetSignificantDigits(second);
        int digits = (firstDigits > secondDigits ? firstDigits : secondDigits);
        return RoundToPrecision(first - second, digits);
    }

    /// <summary>
    /// Rounds to the given number of decimals. Math.Round accepts at most 15 decimals, so larger
    /// counts scale the value by 10^(digits-16), round that to 15 decimals and scale back by
    /// 10^(16-digits). With digits 17 the value is multiplied by 10, rounded to 15 places and
    /// divided by 10. Exactly 15 returns the value unchanged.
    /// </summary>
    internal static double RoundToPrecision(double value, int digits)
    {
        if (digits > 15)
        {
            return Math.Round(value * Math.Pow(10, digits - 15 - 1), 15) * Math.Pow(10, 16 - digits);
        }
        if (digits == 15)
        {
            return value;
        }
        return Math.Round(value, digits);
    }

    /// <summary>
    /// Adds with the same rounding rule as SubtractWithPrecision; 0.1 + 0.2 has counts 2 and 2 and
    /// rounds to 0.3.
    /// </summary>
    internal static double AddWithPrecision(double first, double second)
    {
        int firstDigits = GetSignificantDigits(first);
        int secondDigits = GetSignificantDigits(second);
        int digits = (firstDigits > secondDigits ? firstDigits : secondDigits);
        return RoundToPrecision(first + second, digits);
    }

    /// <summary>
    /// Returns the base-10 log rounded away from zero to an integer, keeping its sign. Example: 250
    /// has log 2.40 and gives 3; 100 gives exactly 2; 0.05 has log -1.30 and gives -2. Zero or
    /// negative input goes through Log10Safe and yields negative infinity before the integer cast.
    /// </summary>
    internal static int GetOrderOfMagnitude(double value)
    {
        double log = Log10Safe(value);
        bool positive = true;
        if (log < 0)
        {
            positive = false;
        }
        log = Math.Abs(log);
        int magnitude = FloorToInt(log);
        // The floor of the absolute log is raised by one whenever the log was not already a whole
        // number, which rounds the absolute value up.
        if (magnitude != log)
        {
            magnitude++;
        }
        if (!positive)
        {
            magnitude = -magnitude;
        }
        return magnitude;
    }

    /// <summary>
    /// Converts a spreadsheet date serial to a DateTime. FromOADate counts from 30 December 1899,
    /// so serial 1 plus the increment below lands on 1 January 1900. Serials from 61 on map
    /// directly, so 61 is 1 March 1900. Serials 59 and 60 both map to 28 February 1900. Anything
    /// past the last serial of the year 9999 returns DateTime.MaxValue.
    /// </summary>
    internal static DateTime FromExcelDate(double serial, bool date1904)
    {
        if (serial > 2958465.99999)
        {
            return DateTime.MaxValue;
        }
        // The 1904 date system starts 1462 days later, so its serials are moved onto the 1900
        // scale before conversion.
        if (date1904)
        {
            serial += 1462;
        }
        if (serial < 60)//for 1900 leap year compatible
        {
            serial++;
        }
        // Example: serial 0.5 in 1900 mode becomes 1.5 and gives noon on 31 December 1899.
        return DateTime.FromOADate(serial);
    }

    /// <summary>
    /// Converts a DateTime to a spreadsheet date serial, with fractional days for the time of day.
    /// Dates before the epoch give 0, and dates later than the last millisecond of 9999 give -1.
    /// </summary>
    internal static double ToExcelDate(DateTime date, bool date1904)
    {
        DateTime baseDate;
        double days;
        // 1904 mode counts plain days since 1 January 1904, with no special 1900 handling.
        if (date1904)
        {
            double totalDays = (date - new DateTime(1904, 1, 1)).TotalDays;
            if (totalDays < 0)
            {
                return 0;
            }
            return totalDays;
        }
        // From 2 March 1900 on, the base is 30 December 1899, which adds the extra day the 1900
        // system counts for a 29 February that does not exist. Earlier dates use 31 December 1899,
        // so 1 January 1900 gives 1.
        DateTime marchFirst = new DateTime(1900, 3, 1);
        TimeSpan span = date - marchFirst;
        if (span.TotalDays > 0)
        {
            baseDate = new DateTime(1899, 12, 30);
        }
        else
        {
            baseDate = new DateTime(1899, 12, 31);
        }
        // Dates past 23:59:59.999 on 31 December 9999 return -1.
        span = new DateTime(9999, 12, 31, 23, 59, 59, 999) - date;
        if (span.TotalDays < 0)
        {
            return -1;
        }
        span = date - baseDate;
        if (span.TotalDays < 0)
        {
            return 0;
        }
        days = span.TotalDays;
        // 1 March 1900 is exactly zero days after the cutoff, so it takes the 31 December base and
        // gets 60; adding one gives 61, matching FromExcelDate.
        if (date.Year == 1900 && date.Month == 3 && date.Day == 1)
        {
            days++;
        }
        return days;
    }

    /// <summary>
    /// Parses an object's string form as a whole int, allowing an optional sign and surrounding
    /// whitespace. Decimals, thousands separators and exponent forms are rejected. result is set to
    /// 0 before parsing, except for an empty string, where the method returns false and leaves
    /// result unchanged. Out-of-range numbers match the regex but fail int.TryParse, so the method
    /// returns false.
    /// </summary>
    internal static bool TryParseInteger(object value, ref int result)
    {
        string text = value.ToString();
        Regex regex = new Regex("^\\s*[+-]?\\d+\\s*$");
        if (text == string.Empty)
        {
            return false;
        }
        result = 0;
        if (regex.IsMatch(text) && int.TryParse(text, out result))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries the requested style first. If GDI+ rejects it, e.g. when the family does not support
    /// that style, it retries with the style flags from the catalog metrics for that name and
    /// style.
    /// </summary>
    internal static System.Drawing.Font CreateFontSafe(string name, float size, FontStyle style)
    {
        System.Drawing.Font font;
        try
        {
            font = new System.Drawing.Font(name, size, style);
        }
        catch
        {
            FontMetrics fontMetrics = RectangleHelper.GetFontMetrics(name, style);
            font = new System.Drawing.Font(name, size, fontMetrics.GetStyleFlags());
        }
        return font;
    }

    internal static System.Drawing.Font CloneFont(System.Drawing.Font font)
    {
        return DrawingUtils.CreateFontSafe(font.Name, font.Size, font.Style);
    }

    /// <summary>
    /// Measures with the typographic format plus trailing spaces, so runs ending in spaces keep
    /// their width.
    /// </summary>
    public static SizeF MeasureText(RenderContext context, string text, System.Drawing.Font font, SizeF layoutArea)
    {
        StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
        stringFormat.FormatFlags = stringFormat.FormatFlags | StringFormatFlags.MeasureTrailingSpaces;
        return DrawingUtils.MeasureTextWithFormat(context, text, font, layoutArea, stringFormat);
    }

    /// <summary>
    /// Empty or null text measures as zero width and one line of font.Height. A failure inside the
    /// measuring context returns SizeF.Empty, i.e. 0 by 0, not an exception.
    /// </summary>
    public static SizeF MeasureTextWithFormat(RenderContext context, string text, System.Drawing.Font font, SizeF layoutArea, StringFormat format)
    {
        int height = font.Height;
        if (text == null || text.Length == 0)
        {
            return new SizeF(0f, (float)height);
        }
        SizeF measured = SizeF.Empty;
        try
        {
            measured = context.MeasureString4(text, font, layoutArea, format);
        }
        catch
        {
            measured = SizeF.Empty;
        }
        return measured;
    }

    /// <summary>
    /// Measures text line by line using font metrics, not GDI. Width is the widest line's point
    /// width converted to pixels at screen dpi, and height is font.GetHeight() times the number of
    /// lines. Lines are split on '\n' only, so any '\r' stays inside a line and is measured. If the
    /// metrics lookup or measuring fails, the GDI measurement through context is used, or one empty
    /// line's size when context is null.
    /// </summary>
    public static SizeF MeasureMultilineText(RenderContext context, string text, System.Drawing.Font font, SizeF layoutArea)
    {
        float maxWidth;
        int height = font.Height;
        if (text == null || text.Length == 0)
        {
            return new SizeF(0f, (float)height);
        }
        SizeF result = new SizeF(0f, (float)height);
        try
        {
            FontMetrics fontMetrics = FontCatalog.GetInstance().GetFont(font.Name, font.Style, false);
            string[] lines = text.Split(new char[] { '\n' });
            maxWidth = 0f;
            for (int j = 0; j < (int)lines.Length; j++)
            {
                // MeasureWidth is treated as a width in points at the font size; multiplying by
                // dpi/72 gives pixels, e.g. 36 pt becomes 48 px at 96 dpi.
                float lineWidth = fontMetrics.MeasureWidth(lines[j], font.Size) * DpiHelper.GetDpi() / 72f;
                if (lineWidth > maxWidth)
                {
                    maxWidth = lineWidth;
                }
            }
            result = new SizeF(maxWidth, (float)(font.GetHeight() * (int)lines.Length));
        }
        catch
        {
            // Fallback measurement uses the same typographic format as MeasureText, so both paths
            // count trailing spaces.
            StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
            stringFormat.FormatFlags = stringFormat.FormatFlags | StringFormatFlags.MeasureTrailingSpaces;
            SizeF measured = new SizeF(0f, (float)height);
            if (context != null)
            {
                measured = context.MeasureString4(text, font, layoutArea, stringFormat);
            }
            result = measured;
        }
        return result;
    }

    /// <summary>
    /// Returns the size a text shape needs, starting from its bounds, and grows it in two cases
    /// only. First, a single-character text with horizontal overflow wider than the bounds: the
    /// width becomes the character width, and the height grows to the line height if that is
    /// taller. Second, multi-character text with horizontal overflow, a single paragraph, not
    /// WordArt, and bounds shorter than one font line: the height is raised to font.Height. Empty
    /// text or any exception returns the bounds size unchanged.
    /// </summary>
    public static SizeF MeasureTextShape(ShapeOptions2 shape)
    {
        string text = shape.GetText();
        System.Drawing.Font font = shape.GetFont();
        SizeF boundsSize = new SizeF(shape.GetBounds().Width, shape.GetBounds().Height);
        bool horizontalOverflow = shape.Shape.TextHorizontalOverflow == TextOverflowType.Overflow;
        ArrayList paragraphs = shape.Shape.TextBody.GetParagraphs(false, false);
        SizeF result = new SizeF(boundsSize.Width, boundsSize.Height);
        // The paragraph list and font are fetched before this check, so an empty shape still pays
        // for those lookups.
        if (text == null || text.Length == 0)
        {
            return result;
        }
        try
        {
            FontMetrics fontMetrics = FontCatalog.GetInstance().GetFont(font.Name, font.Style, false);
            string[] lines = text.Split(new char[] { '\n' });
            if (text.Length == 1)
            {
                // Character width is converted from points to pixels the same way as in
                // MeasureMultilineText.
                float charWidth = fontMetrics.MeasureWidth(lines[0][0].ToString(), font.Size) * DpiHelper.GetDpi() / 72f;
                if (horizontalOverflow && (double)charWidth > (double)boundsSize.Width)
                {
                    result.Width = charWidth;
                    float height = 0f;
                    string[] lineArray = lines;
                    for (int j = 0; j < (int)lineArray.Length; j++)
                    {
                        // Each line contributes one font height per character, which for
                        // single-character text totals exactly one line height.
                        height = height + (float)(font.GetHeight() * lineArray[j].Length);
                    }
                    if ((double)height > (double)boundsSize.Height)
                    {
                        result.Height = height;
                    }
                }
            }
            else if (horizontalOverflow && (double)boundsSize.Height < (double)font.Height && paragraphs.Count == 1 && !shape.Shape.IsWordArt)
            {
                result.Height = (float)font.Height;
            }
            return result;
        }
        catch
        {
            return result;
        }
    }

    /// <summary>
    /// Draws text with the far-east character layout and returns true only when it handled the
    /// drawing. It returns false, drawing nothing, when options are null, the text is not far-east
    /// text, or the configured far-east font cannot render it, so the caller can use another path.
    /// Alignments are converted to string alignments and the text is added as one plain run with
    /// the options' spacing.
    /// </summary>
    public static bool DrawFarEastText(RenderContext context, string text, Rectangle bounds, TextOptions options, System.Drawing.Font font, System.Drawing.Color color, TextAlignment horizontalAlignment, TextAlignment verticalAlignment, bool applyClip, bool wrapText)
    {
        if (options == null || !CharacterClass.IsFarEastText(text) || !FontCatalog.GetInstance().CanRender(options.FarEastName, font.Style, text))
        {
            return false;
        }
        PenStyle penStyle = new PenStyle();
        penStyle.SetHorizontalAlignment(TextLayout.ToStringAlignment(horizontalAlignment));
        penStyle.SetVerticalAlignment(TextLayout.ToStringAlignment(verticalAlignment));
        TextRenderer textRenderer = new TextRenderer();
        textRenderer.AddTheme(text, font, color, new SolidPen(), TextFormatKind.Plain, options.Spacing);
        (new CharacterClass(bounds, penStyle, textRenderer, font, wrapText, true)
        {
            Options = options
        }).Draw(context, applyClip);
        return true;
    }

    /// <summary>
    /// Null-tolerant wrapper: a null bitmap is returned as null, otherwise BitmapCloner makes a
    /// copy the caller owns.
    /// </summary>
    internal static System.Drawing.Bitmap CloneBitmap(System.Drawing.Bitmap bitmap)
    {
        if (bitmap == null)
        {
            return bitmap;
        }

        return BitmapCloner.Clone(bitmap);
    }

    /// <summary>
    /// Compares lengths first, then byte by byte, and returns on the first difference.
    /// </summary>
    internal static bool BytesEqual(byte[] first, byte[] second)
    {
        if ((int)first.Length != (int)second.Length)
        {
            return false;
        }
        for (int i = 0; i < (int)first.Length; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Parses text with the chart format's number parser; unparseable text (a null result) becomes
    /// 0. The cast unboxes, so the parser must return a boxed double for a non-null result.
    /// </summary>
    public static double ParseNumber(string text, ChartFormat format)
    {
        object parsed = format.GetNumberParser().ParseObject(text);
        if (parsed == null)
        {
            return 0;
        }
        return (double)parsed;
    }

    /// <summary>
    /// Returns an indent of about one fifth of the font height in pixels, never below 2, or 0 for a
    /// null font. Example: a font height of 13.4 is rounded up to 14; 14 times 0.2 is 2.8, which
    /// RoundToInt makes 3.
    /// </summary>
    public static int MeasureIndentWidth(RenderContext context, System.Drawing.Font font)
    {
        int indent = 0;
        if (font != null)
        {
            indent = RoundToInt((double)(DrawingUtils.CeilingToInt((double)context.ActiveSettings().GetFontHeight(font)) * 0.2f));
        }
        else
        {
            return 0;
        }
        if (indent < 2)
        {
            return 2;
        }
        return indent;
    }

    /// <summary>
    /// Builds a detached cell font with no worksheet collection, copying bold, italic, strikeout
    /// and underline as single-line variants, plus size and name. Style bits not set leave the new
    /// font's defaults in place.
    /// </summary>
    internal static Aspose.Cells.Font ToCellsFont(System.Drawing.Font source)
    {
        Aspose.Cells.Font font = new Aspose.Cells.Font((WorksheetCollection)null, (object)null, false);
        if ((source.Style & FontStyle.Bold) != (FontStyle)0)
        {
            font.IsBold = true;
        }
        if ((source.Style & FontStyle.Italic) != (FontStyle)0)
        {
            font.IsItalic = true;
        }
        if ((source.Style & FontStyle.Strikeout) != (FontStyle)0)
        {
            font.StrikeType = TextStrikeType.Single;
        }
        if ((source.Style & FontStyle.Underline) != (FontStyle)0)
        {
            font.Underline = FontUnderlineType.Single;
        }
        // The GDI+ Size value is copied as-is into DoubleSize, so it is in whatever unit the
        // source font was created with.
        font.DoubleSize = (double)source.Size;
        font.Name = source.Name;
        return font;
    }

    /// <summary>
    /// True when the text has right-to-left characters or characters of a complex script, as
    /// reported by BidiUtil.
    /// </summary>
    internal static bool ContainsSpecialScript(string text)
    {
        if (BidiUtil.ContainsRtl(text) || BidiUtil.ContainsComplexScript(text))
        {
            return true;
        }
        return false;
    }

    internal static bool ContainsRightToLeft(string text)
    {
        return BidiUtil.ContainsRtl(text);
    }

    /// <summary>
    /// Splits text into RichTextRun objects in visual order for drawing right-to-left or
    /// complex-script text. An empty list means no reordering is needed: null text, or text with
    /// neither right-to-left nor complex script when force is false. Text with separator characters
    /// is split, and each piece is processed recursively with force set. Each separator becomes a
    /// single-space run in the given font, placed after each piece except the last.
    /// </summary>
    internal static ArrayList SplitTextRuns(string text, TextDirectionType direction, Aspose.Cells.Font font, bool force)
    {
        ArrayList runs = new ArrayList();
        bool isRightToLeft = false;
        if (text == null)
        {
            return runs;
        }

        // force is true on recursive calls, so pieces of plain text inside a mixed string still
        // produce a run instead of an empty list.
        isRightToLeft = BidiUtil.ContainsRtl(text);
        if (!isRightToLeft && !BidiUtil.ContainsComplexScript(text) && !force)
        {
            return runs;
        }

        // The separator set covers space, tab, line feed, vertical tab, form feed and several
        // zero-width and direction-mark characters, so all of them turn into plain spaces in the
        // output.
        Regex separator = new Regex("\u0020|\u0009|\u000A|\u000B|\u000C|\u000F|\u200D|\u200E|\u200F|\u180E");
        string[] parts = separator.Split(text);
        if (parts.Length > 1)
        {
            for (int index = 0; index < parts.Length; index++) {
                // An empty piece (two adjacent separators, or a leading separator) adds no text
                // run but still gets a space run after it. A trailing empty piece ends the loop,
                // so a trailing separator adds no space.
                if (parts[index] != string.Empty) {
                    ArrayList subRuns = SplitTextRuns(parts[index], direction, font, true);
                    runs.AddRange(subRuns);
                } else if (parts[index] == string.Empty && index == parts.Length - 1) {
                    break;
                }

                // Example: "ab cd" gives the pieces "ab" and "cd", so the runs are those of "ab",
                // a space, then those of "cd".
                if (index != parts.Length - 1)
                {
                    RichTextRun formatSegment = new RichTextRun();
                    formatSegment.Text = " ";
                    formatSegment.Font = font;
                    runs.Add(formatSegment);
                }
            }
        } else
        {
            // No separator left: an empty string yields no runs, plain text a single run, and
            // right-to-left or complex text goes through reordering.
            if (!string.IsNullOrEmpty(text))
            {
                if (isRightToLeft || BidiUtil.ContainsComplexScript(text))
                {
                    // The text starts as one run; the bidi algorithm splits and reorders it in
                    // place, and FontScale.ReorderRuns then adjusts the run order by the
                    // right-to-left flag.
                    BidiAlgorithm bidi = new BidiAlgorithm();
                    RichTextRun firstRun = new RichTextRun();
                    firstRun.Text = text;
                    firstRun.Font = font;
                    runs.Add(firstRun);
                    bidi.ReorderSegments(runs, isRightToLeft, isRightToLeft);
                    FontScale.ReorderRuns(runs, isRightToLeft);
                    for (int index = 0; index < runs.Count; index++) {
                        RichTextRun run = (RichTextRun)runs[index];
                        // Runs containing Arabic letters have their characters reversed one by
                        // one, so a drawing routine that writes left to right shows them in visual
                        // order.
                        if (Regex.IsMatch(run.Text, DrawingUtils.ArabicLetterPattern, RegexOptions.IgnoreCase))
                        {
                            string reversed = run.Text;
                            char[] chars = reversed.ToCharArray();
                            reversed = string.Empty;
                            Array.Reverse(chars);
                            foreach (char ch in chars)
                            {
                                reversed += ch.ToString();
                            }

                            run.Text = reversed;
                        }

                        // For a right-to-left direction, brackets are mirrored per run: if the run
                        // has any '(' all of them become ')'; otherwise any ')' become '('.
                        if (direction == TextDirectionType.RightToLeft)
                        {
                            if (run.Text.IndexOf('(') >= 0)
                            {
                                run.Text = run.Text.Replace('(', ')');
                            }
                            else if (run.Text.IndexOf(')') >= 0)
                            {
                                run.Text = run.Text.Replace(')', '(');
                            }
                        }
                    }
                }
                else
                {
                    // Text with no separators and without right-to-left or complex characters
                    // (reached through force) becomes a single unchanged run.
                    RichTextRun run = new RichTextRun();
                    run.Text = text;
                    run.Font = font;
                    runs.Add(run);
                }
            }
        }

        return runs;
    }

    /// <summary>
    /// Adds each run's text to the theme collection with the same font, color and options passed
    /// in; the run's own Font is not used.
    /// </summary>
    internal static void DrawTextRuns(ArrayList runs, IThemeCollection themes, System.Drawing.Font font, System.Drawing.Color color, IRenderOptions options)
    {
        for (int index = 0; index < runs.Count; index++)
        {
            RichTextRun run = (RichTextRun)runs[index];
            themes.AddTheme(run.Text, font, color, options, TextFormatKind.Plain, 0);
        }
    }

    /// <summary>
    /// Draws a fixed placeholder picture at the given pixel size: a white background, a small black
    /// page outline with its shadow edges at the top left, a red cross inside it, and a message
    /// from the string table to its right. LoadImageFitted returns this when image bytes cannot be
    /// decoded.
    /// </summary>
    internal static Image CreatePlaceholderImage(int width, int height)
    {
        Size size = new Size(width, height);
        ImageOrPrintOptions options = new ImageOrPrintOptions();
        // Default ImageOrPrintOptions supply the image type for the render bitmap.
        RenderContext context = ShapeGeometryHelper.CreateRenderBitmap(size.Width, size.Height, null, options.ImageType, options, null);
        context.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), 0, 0, size.Width, size.Height);
        context.PageUnit(System.Drawing.GraphicsUnit.Pixel);
        context.ApplySmoothing(SmoothingMode.AntiAlias, true);
        context.ApplyTextHinting(TextRenderingHint.AntiAlias, true);
        // The page outline is 14 by 16 at (7,7); the two lines that follow draw its right and
        // bottom shadow one pixel outside.
        LinePen pen = new LinePen(System.Drawing.Color.Black);
        context.DrawRectangle(pen, new System.Drawing.Rectangle(7, 7, 14, 16));
        context.DrawLine(pen, new System.Drawing.PointF(21 + 1, 8), new System.Drawing.PointF(21 + 1, 24));
        context.DrawLine(pen, new System.Drawing.PointF(8, 24), new System.Drawing.PointF(21 + 1, 24));
        // The red cross is two diagonals over the 5 by 5 square from (12,13) to (17,18).
        pen = new LinePen(System.Drawing.Color.Red);
        context.DrawLine(pen, new System.Drawing.PointF(12, 13), new System.Drawing.PointF(17, 18));
        context.DrawLine(pen, new System.Drawing.PointF(12, 18), new System.Drawing.PointF(17, 13));
        string message = StringTable.GetString(-300958070);
        StringFormat format = new StringFormat(StringFormat.GenericTypographic);
        // The message area starts at x 28 and runs to 7 pixels from the right edge, so very narrow
        // sizes leave it little or no width.
        context.DrawString(message, new System.Drawing.Font("Segoe UI", 8), System.Drawing.Brushes.Black, new RectangleF(28, 9, size.Width - 35, size.Height - 9), format);
        return context.RenderBitmap();
    }

    /// <summary>
    /// Decodes image bytes and, for raster images whose dpi differs from the screen, resamples them
    /// to screen dpi so they display at their physical size. Types flagged by ImageLoader are first
    /// rasterized into other bytes. EMF and WMF images are returned unscaled. Bytes that GDI+
    /// cannot decode give a placeholder of the target size, rounded to whole pixels.
    /// </summary>
    internal static Image LoadImageFitted(byte[] data, SizeF targetSize)
    {
        Image image;
        float screenDpi = DpiHelper.GetDpi();
        double imageDpi = screenDpi;
        ImageType imageType = ImageLoader.DetectImageType(data);
        if (ImageLoader.RequiresCloudMetafileRendering(imageType))
        {
            data = ImageLoader.RasterizeMetafile(data, imageType);
        }

        // The resolution is read from the final bytes, so a rasterized metafile reports the
        // resolution of its rasterized form.
        imageDpi = ImageLoader.LoadImageInfo(data).GetResolution();
        // The stream stays open on the returned-image paths because GDI+ requires the source
        // stream of Image.FromStream to remain open for the image's lifetime.
        System.IO.MemoryStream memoryStream = new MemoryStream(data);
        image = null;
        try
        {
            image = Image.FromStream(memoryStream);
        } catch (Exception) {
            return CreatePlaceholderImage((int)(targetSize.Width + 0.5f), (int)(targetSize.Height + 0.5f));
        }

        // The EMF and WMF check uses the type detected before any rasterization.
        if (imageType == ImageType.Emf || imageType == ImageType.Wmf)
        {
            return image;
        }

        if (ShouldResample(image.Size, targetSize, imageDpi, screenDpi))
        {
            // The new size scales by screen dpi over image dpi: a 3000 by 1500 image at 300 dpi on
            // a 96 dpi screen becomes 960 by 480, then ClampImageSize limits it.
            Size newSize = ClampImageSize(new Size((int)((screenDpi / imageDpi) * image.Width), (int)((screenDpi / imageDpi) * image.Height)));
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(newSize.Width, newSize.Height);
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
            RectangleHelper.ConfigureGraphics(graphics);
            RectangleF destRect = new RectangleF(0, 0, bitmap.Width, bitmap.Height);
            RectangleF srcRect = new RectangleF(0, 0, image.Width, image.Height);
            graphics.DrawImage(image, destRect, srcRect, GraphicsUnit.Pixel);
            // After drawing into the new bitmap, the decoded image, its Graphics and its stream
            // are released, because the returned bitmap no longer depends on them.
            image.Dispose();
            graphics.Dispose();
            memoryStream.Close();
            return bitmap;
        }

        return image;
    }

    /// <summary>
    /// Keeps a bitmap size usable: each side becomes at least 1, and a side above 4096 is pulled
    /// down to 4096 with the other side divided by the same integer factor, which is the long side
    /// shifted right by 12 bits. Example: 8192 by 2048 has factor 2 and becomes 4096 by 1024; 2048
    /// by 8192 becomes 1024 by 4096. A square over 4096 becomes 4096 by 4096.
    /// </summary>
    internal static Size ClampImageSize(Size size)
    {
        int width = size.Width;
        int height = size.Height;
        // A width below 1 returns at once, so the height is only raised to 1 when it is also below
        // 1 and is not otherwise limited.
        if (width < 1)
        {
            if (height < 1)
            {
                return new Size(1, 1);
            }
            else
            {
                return new Size(1, height);
            }
        }

        // Width over 4096: equal sides cap both; otherwise the longer side decides the factor and
        // whether the branch for a very thin image applies.
        if (width > 4096)
        {
            if (height == width)
            {
                return new Size(4096, 4096);
            }
            else
            {
                int ratio;
                if (height > width) {
                    ratio = height >> 12;
                    if (width <= ratio) {
                        return new Size(2, (int)(height / (width >> 1)));
                    }
                    return new Size((int)(width / ratio), 4096);
                }
                // Landscape case: when the height is no larger than the factor, the height is set
                // to 2 and the width divided by half the original height.
                int widthRatio = width >> 12;
                if (height <= widthRatio)
                {
                    return new Size((int)(width / Math.Max(1, height >> 1)), 2);
                }
                else
                {
                    return new Size(4096, (int)(height / widthRatio));
                }
            }
        }

        // From here the width is within 1 to 4096, so only the height needs to be checked.
        if (height < 1)
        {
            return new Size(width, 1);
        }

        // Height over 4096 with a width in range: divide the width by the factor and set the
        // height to 4096, or set the width to 2 for very thin images.
        if (height > 4096)
        {
            int heightRatio = height >> 12;
            if (width <= heightRatio)
            {
                return new Size(2, (int)(height / Math.Max(1, width >> 1)));
            }
            else
            {
                return new Size((int)(width / heightRatio), 4096);
            }
        }

        return size;
    }

    /// <summary>
    /// Decides whether LoadImageFitted should resample. It returns false for images under 5 pixels
    /// on a side, for reported dpi under 10, and for dpi within 3 of the screen dpi. For a higher
    /// dpi, it returns false when the downscaled size would come out more than a pixel smaller than
    /// the target in either dimension. All other cases, including images below screen dpi, are
    /// resampled.
    /// </summary>
    private static bool ShouldResample(Size imageSize, SizeF targetSize, double imageDpi, double screenDpi)
    {
        if (imageSize.Width < 5 || imageSize.Height < 5)
        {
            return false;
        }

        if (imageDpi < 10)
        {
            return false;
        }

        int tolerance = 3;
        if (imageDpi < screenDpi + tolerance && imageDpi > screenDpi - tolerance)
        {
            return false;
        }

        // Example: 3000 by 1500 at 300 dpi on a 96 dpi screen scales to 960 by 480; with a target
        // of 1000 by 400, 961 is below 1000, so the image is kept at full resolution.
        if (imageDpi > screenDpi + tolerance)
        {
            double scaledWidth = (screenDpi / imageDpi) * imageSize.Width;
            double scaledHeight = (screenDpi / imageDpi) * imageSize.Height;
            if (scaledWidth + 1 < targetSize.Width || scaledHeight + 1 < targetSize.Height)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Works out the rectangle for a chart border from the line width. When the element is
    /// disabled, the rectangle depends on the width in points: 1 px at 96 dpi is exactly 0.75 pt.
    /// Thinner lines shrink the rectangle by about half the line, 0.75 pt uses the element size,
    /// just above it shrinks by (width-1)/2, and up to 1.5 pt offsets by half a pixel. Wider lines
    /// offset by half the width truncated, so 4 px (3 pt) starts at (2,2). An enabled element
    /// offsets by half the line width. Without a border the whole size is used.
    /// </summary>
    internal static RectangleF ComputeLineRect(ChartElement element, Size size, float lineWidth, bool hasBorder)
    {
        float widthInPoints;
        float rectWidth;
        float rectHeight;
        RectangleF rect;

        if (!element.IsEnabled())
        {
            // The band is chosen from the point width, so the same pixel width can fall in a
            // different band at another dpi.
            widthInPoints = PixelsToPoints(lineWidth);
            // When a data table is shown, the element's own size replaces the outer size in this
            // band and in the next-but-one.
            if (widthInPoints < 0.75)
            {
                if (element.GetShowDataTable() == false)
                {
                    rectWidth = (size.Width - 1) - ((float)lineWidth / 2f);
                    rectHeight = (size.Height - 1) - ((float)lineWidth / 2f);
                }
                else
                {
                    rectWidth = element.Width - 1;
                    rectHeight = element.Height - 1;
                }

                rect = new RectangleF(0, 0, rectWidth, rectHeight);
            } else if (widthInPoints == 0.75) {
                rectWidth = element.Width;
                rectHeight = element.Height;
                rect = new RectangleF(0, 0, rectWidth, rectHeight);
            } else if (widthInPoints < 1.25) {
                if (element.GetShowDataTable() == false)
                {
                    rectWidth = (size.Width - 1) - (float)((lineWidth - 1) / 2f);
                    rectHeight = (size.Height - 1) - (float)((lineWidth - 1) / 2f);
                }
                else
                {
                    rectWidth = element.Width;
                    rectHeight = element.Height;
                }

                rect = new RectangleF(0, 0, rectWidth, rectHeight);
            } else if (widthInPoints <= 1.5) {
                rectWidth = element.Width;
                rectHeight = element.Height;
                rect = new RectangleF(0.5f, 0.5f, rectWidth, rectHeight);
            } else {
                rectWidth = element.Width;
                rectHeight = element.Height;
                // The offset is cut to whole pixels, so 5 px lines offset by 2, not 2.5.
                rect = new RectangleF((int)(lineWidth / 2), (int)(lineWidth / 2), rectWidth, rectHeight);
            } } else {
            // Enabled elements use the exact, possibly fractional, half-width offset.
            rectWidth = element.Width;
            rectHeight = element.Height;
            rect = new RectangleF(lineWidth / 2, lineWidth / 2, rectWidth, rectHeight);
        }

        // A false hasBorder replaces whatever was computed above with the full size at the origin.
        if (hasBorder == false)
        {
            rect = new RectangleF(0, 0, size.Width, size.Height);
        }

        return rect;
    }

    internal static bool ContainsRectangle(RectangleF inner, Rectangle outer)
    {
        RectangleF outerF = new RectangleF(outer.X, outer.Y, outer.Width, outer.Height);
        return ContainsRectangleF(inner, outerF);
    }

    /// <summary>
    /// Edges are inclusive, so a rectangle equal to the outer one counts as contained.
    /// </summary>
    internal static bool ContainsRectangleF(RectangleF inner, RectangleF outer)
    {
        if (inner.Left >= outer.Left && inner.Right <= outer.Right && inner.Top >= outer.Top && inner.Bottom <= outer.Bottom)
        {
            return true;
        }

        return false;
    }

    internal static bool IsEmptyRectangleInt(Rectangle rect)
    {
        return IsEmptyRectangleF(new RectangleF(rect.X, rect.Y, rect.Width, rect.Height));
    }

    internal static bool IsEmptyRectangleF(RectangleF rect)
    {
        return rect.Width <= 0 || rect.Height <= 0;
    }

    /// <summary>
    /// Unbounded typographic measurement counting trailing spaces; substituteFont decides whether a
    /// font able to render the text is picked first.
    /// </summary>
    internal static SizeF MeasureTextAntiAlias(RenderContext context, bool substituteFont, string text, System.Drawing.Font font)
    {
        StringFormat format = new StringFormat(StringFormat.GenericTypographic);
        format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        return MeasureTextAntiAliasFormat(context, substituteFont, text, font, format);
    }

    internal static SizeF MeasureTextAntiAliasFormat(RenderContext context, bool substituteFont, string text, System.Drawing.Font font, StringFormat format)
    {
        // int.MaxValue for both dimensions leaves the layout area effectively unbounded, so the
        // text is measured without wrapping limits.
        return MeasureTextWrapped(context, substituteFont, text, font, new SizeF(int.MaxValue, int.MaxValue), format);
    }

    internal static SizeF MeasureTextAntiAliasBounds(RenderContext context, bool substituteFont, string text, System.Drawing.Font font, SizeF layoutArea)
    {
        StringFormat format = new StringFormat(StringFormat.GenericTypographic);
        format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        return MeasureTextWrapped(context, substituteFont, text, font, layoutArea, format);
    }

    /// <summary>
    /// With substituteFont, a family that can render the text is chosen first and used for a new
    /// font only if it differs. The text is then measured from font metrics and measured again by
    /// GDI only if that result exceeds the layout area. Without substitution, GDI measures directly
    /// with the given format.
    /// </summary>
    internal static SizeF MeasureTextWrapped(RenderContext context, bool substituteFont, string text, System.Drawing.Font font, SizeF layoutArea, StringFormat format)
    {
        string familyName = FontCatalog.GetInstance().GetFamilyName(font.Name);
        FontStyle style = font.Style;
        if (substituteFont)
        {
            string substituted = SubstituteFontNameWith(text, familyName, style, context.GetContext());
            if (familyName != substituted)
            {
                font = new System.Drawing.Font(substituted, font.Size, style);
            }

            SizeF size = MeasureMultilineText(context, text, font, layoutArea);
            // The metrics measure ignores the layout area, so an oversized result is measured
            // again by GDI, which applies the area and format.
            size = RemeasureIfExceeds(context, text, font, layoutArea, format, size);
            return size;
        }

        return MeasureTextWithFormat(context, text, font, layoutArea, format);
    }

    /// <summary>
    /// Returns the measured size unless it is wider or taller than the layout area, in which case
    /// the GDI measurement within that area replaces it.
    /// </summary>
    private static SizeF RemeasureIfExceeds(RenderContext context, string text, System.Drawing.Font font, SizeF layoutArea, StringFormat format, SizeF measured)
    {
        SizeF result = measured;
        if (measured.Width > layoutArea.Width || measured.Height > layoutArea.Height)
        {
            result = context.MeasureString4(text, font, layoutArea, format);
            return result;
        }

        return result;
    }

    /// <summary>
    /// Resolves theme font tokens: major tokens read the locale map's shortNames, minor tokens read
    /// its longNames. Other names pass through. If the result is null or empty, the locale map's
    /// display name for the original name is tried, with the minor flag, and "Arial" is the last
    /// fallback.
    /// </summary>
    internal static string ResolveFontName(string name, LocaleMap localeMap)
    {
        bool isMinor = false;
        string result = name;
        switch (name)
        {
            case "majorHAnsi":
                result = localeMap.shortNames.HAnsi;
                break;

            case "majorAscii":
                result = localeMap.shortNames.Ascii;
                break;

            case "majorEastAsia":
                result = localeMap.shortNames.EastAsia;
                break;

            case "minorHAnsi":
                result = localeMap.longNames.HAnsi;
                isMinor = true;
                break;

            case "minorAscii":
                result = localeMap.longNames.Ascii;
                isMinor = true;
                break;

            case "minorEastAsia":
                result = localeMap.longNames.EastAsia;
                isMinor = true;
                break;
        }

        // An empty result can come from a token the locale map has no value for, or from an empty
        // input name.
        if (string.IsNullOrEmpty(result))
        {
            result = localeMap.GetDisplayName(name, isMinor);
            if (string.IsNullOrEmpty(result))
            {
                result = "Arial";
            }
        }

        return result;
    }

    /// <summary>
    /// Chooses a GDI+ font for the cell font and text through a chain of fallbacks, each checked by
    /// comparing the created font's family with the requested one. GDI+ substitutes another family
    /// without error when a requested one is missing. The chain is: the requested family, or for
    /// text options the font of their language, then a plain GDI font. After a warning callback, it
    /// tries the options' default font, the configured substitutes for the family, and finally
    /// Arial. unicodeChar only adds to the warning text.
    /// </summary>
    internal static System.Drawing.Font ResolveFont(string text, Aspose.Cells.Font font, ImageOrPrintOptions options, string unicodeChar)
    {
        string fallbackName = "Arial";
        string familyName;
        System.Drawing.Font result = null;
        // Style bits come from the cell font's bold, italic, strikeout and underline settings.
        FontStyle style = GetFontStyle(font);
        double size = font.DoubleSize;
        FontProvider provider = FontCatalog.GetInstance();
        familyName = provider.GetFamilyName(font.Name);
        // An unknown name (empty family from the catalog) falls back to Arial before any check.
        if (familyName == string.Empty)
        {
            familyName = fallbackName;
        }

        // Text options whose font cannot render the text switch to the font name registered for
        // their language code.
        if (font is TextOptions)
        {
            if (provider.CanRender(familyName, style, text) == false)
            {
                familyName = provider.GetFamilyName(((TextOptions)font).GetFontNameForLanguage(((TextOptions)font).GetLanguageCode()));
            }
        }

        try
        {
            result = null;
            // MeasuredFont is used first only when the catalog says the family has the glyphs;
            // CreateFont(true) can still resolve to another family, so the name is checked.
            if (provider.CanRender(familyName, style, text))
            {
                MeasuredFont measuredFont = new MeasuredFont(familyName, (float)size, style);
                result = measuredFont.CreateFont(true);
                if (provider.GetFamilyName(result.Name) == familyName)
                {
                    return result;
                }
            }

            // A plain GDI+ font is tried next; the name check catches silent substitution by GDI+.
            result = new System.Drawing.Font(familyName, (float)size, style);
            if (provider.GetFamilyName(result.Name) == familyName)
            {
                return result;
            }

            // Reaching this point means the requested family could not be obtained. The warning
            // describes the font name and style, plus the character when one was given.
            if (options != null && options.WarningCallback != null)
            {
                string message = DescribeFont(font);
                if (unicodeChar != null && unicodeChar != string.Empty)
                {
                    message = message + ", unicode char: " + unicodeChar + "'";
                }

                WarningInfo warning = new WarningInfo(ExceptionType.FontSubstitution, message);
                options.WarningCallback.Warning(warning);
            }

            // The caller's default font is used only if the catalog confirms it can render the
            // text; it is returned without a family check.
            if (options != null && options.DefaultFont != null && provider.CanRender(options.DefaultFont, style, text))
            {
                MeasuredFont defaultFont = new MeasuredFont(options.DefaultFont, (float)size, style);
                result = defaultFont.CreateFont(true);
                return result;
            }

            // Configured substitutes are tried in order and the first that can render the text
            // wins.
            string[] substitutes = FontConfigs.GetFontSubstitutes(familyName);
            if (substitutes != null)
            {
                foreach (string substitute in substitutes)
                {
                    if (provider.CanRender(substitute, style, text))
                    {
                        MeasuredFont substituteFont = new MeasuredFont(substitute, (float)size, style);
                        result = substituteFont.CreateFont(true);
                        return result;
                    }
                }
            }

            // Last resort is Arial; if GDI+ does not give Arial, a MeasuredFont for Arial is
            // returned unchecked.
            familyName = fallbackName;
            result = new System.Drawing.Font(familyName, (float)size, style);
            if (provider.GetFamilyName(result.Name) == familyName)
            {
                return result;
            }

            MeasuredFont fallbackFont = new MeasuredFont(familyName, (float)size, style);
            result = fallbackFont.CreateFont(true);
            return result;
        } catch {
            // Any exception in the chain gives a font with the original cell font name and the
            // catalog style flags for the family last tried.
            FontMetrics fontMetrics = provider.GetFont(familyName, style, false);
            return new System.Drawing.Font(font.Name, (float)size, fontMetrics.GetStyleFlags());
        }
    }

    /// <summary>
    /// Builds the warning text, e.g. "&lt;Font-Name:Calibri/B/I&gt;" for bold italic, or "/Regular"
    /// when neither bold nor italic is set, even if underline or strikeout is.
    /// </summary>
    private static string DescribeFont(Aspose.Cells.Font font)
    {
        StringBuilder builder = new StringBuilder("<Font-Name:");
        builder.Append(font.Name);
        FontStyle style = font.GetStyle();
        if ((style & (FontStyle.Bold | FontStyle.Italic)) == 0)
        {
            builder.Append("/Regular");
        }
        else
        {
            if ((style & FontStyle.Bold) == FontStyle.Bold)
            {
                builder.Append("/B");
            }

            if ((style & FontStyle.Italic) == FontStyle.Italic)
            {
                builder.Append("/I");
            }
        }

        builder.Append(">");
        return builder.ToString();
    }

    /// <summary>
    /// Uses a DefaultRenderHandler as the renderer consulted when the font cannot render the text.
    /// </summary>
    internal static string SubstituteFontName(string text, string fontName, FontStyle style)
    {
        return SubstituteFontNameWith(text, fontName, style, new DefaultRenderHandler());
    }

    /// <summary>
    /// Returns a font name able to render the text, starting from fontName. A null text is treated
    /// as empty. If the text splits into several script runs and any run matches
    /// RegexPatterns.RangePattern, the name is returned unchanged. Otherwise the name is kept if
    /// the catalog can render the text. If not, the renderer's RenderFormatted answer is used. When
    /// that is null, the catalog's font found for the style and text is used, or the catalog
    /// default font.
    /// </summary>
    internal static string SubstituteFontNameWith(string text, string fontName, FontStyle style, AbstractTextRenderer renderer)
    {
        if (text == null)
        {
            text = string.Empty;
        }

        FontProvider provider = FontCatalog.GetInstance();
        // The range check applies only to mixed-script text; text with a single script run goes
        // straight to the catalog check.
        ArrayList runs = FontScale.SplitByScript(text);
        if (runs.Count > 1)
        {
            Regex rangePattern = RegexPatterns.RangePattern;
            for (int index = 0; index < runs.Count; index++) {
                string run = (string)runs[index];
                if (rangePattern.IsMatch(run))
                {
                    return fontName;
                }
            }
        }

        string result = fontName;
        if (provider.CanRender(result, style, text) == false)
        {
            // A non-null name from the renderer takes priority over the catalog search.
            string rendered = renderer.RenderFormatted(result, style, text);
            if (rendered == null)
            {
                FontMetrics fontMetrics = provider.GetFontByName(style, text);
                if (fontMetrics != null)
                {
                    result = fontMetrics.GetFontName();
                }
                else
                {
                    result = FontDefault.Default.GetFontName();
                }
            }
            else
            {
                result = rendered;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the same font object when the family can render the text, or a new font of the same
    /// size and style in the substituted family; the caller owns a new font.
    /// </summary>
    internal static System.Drawing.Font ReplaceFontFamily(string text, System.Drawing.Font font, AbstractTextRenderer renderer)
    {
        string familyName = FontCatalog.GetInstance().GetFamilyName(font.Name);
        FontStyle style = font.Style;
        string substituted = SubstituteFontNameWith(text, familyName, style, renderer);
        if (familyName != substituted)
        {
            font = new System.Drawing.Font(substituted, font.Size, style);
        }

        return font;
    }

    /// <summary>
    /// Picks the family to draw text options with, walking font entries in order. The first entry
    /// returns its name if it is a Latin entry or a Symbol entry named "wingdings" in any case.
    /// Other fonts, and text options without such an entry, give "Arial".
    /// </summary>
    internal static string GetFontFamilyName(Aspose.Cells.Font font)
    {
        if (font is TextOptions)
        {
            TypedItemCollection entries = ((TextOptions)font).GetFontEntries();
            for (int i = 0; i < entries.Count; i++) {
                if (entries[i].GetFontType() == AutoNumberScheme.Symbol && entries[i].FontName.ToLower() == "wingdings")
                {
                    return entries[i].FontName;
                }

                if (entries[i].GetFontType() == AutoNumberScheme.Latin)
                {
                    return entries[i].FontName;
                }
            }
        }

        return "Arial";
    }

    /// <summary>
    /// Returns [Latin name, symbol or complex-script name], trimmed. When several entries share a
    /// slot the last one wins, and slots without an entry stay null.
    /// </summary>
    internal static string[] GetFontLabels(TypedItemCollection entries)
    {
        string[] labels = new string[2];
        for (int i = 0; i < entries.Count; i++) {
            switch (entries[i].GetFontType())
            {
                case AutoNumberScheme.Symbol:
                    labels[1] = entries[i].FontName.Trim();
                    break;

                case AutoNumberScheme.ComplexScript:
                    labels[1] = entries[i].FontName.Trim();
                    break;

                case AutoNumberScheme.Latin:
                    labels[0] = entries[i].FontName.Trim();
                    break;
            }
        }

        return labels;
    }

    /// <summary>
    /// Only text options carry a language code; other fonts give null, so the caller must handle
    /// null.
    /// </summary>
    internal static string ResolveFontNameFromOptions(LocaleMap localeMap, Aspose.Cells.Font font)
    {
        if (font is TextOptions)
        {
            string name = localeMap.GetNameForCountry(((TextOptions)font).GetLanguageCode(), false);
            return name;
        }

        return null;
    }

    /// <summary>
    /// Returns null when there is no picture or its image stream is null or empty; otherwise GDI+
    /// decodes the stream, which must stay open for the image's lifetime.
    /// </summary>
    internal static Image LoadPictureImage(Picture picture)
    {
        Stream stream = GetPictureStream(picture);
        if (stream == null || stream.Length == 0)
        {
            return null;
        }

        Image image = Image.FromStream(stream);
        return image;
    }

    internal static Stream GetPictureStream(Picture picture)
    {
        if (picture == null)
        {
            return null;
        }

        Stream stream = picture.GetImageStream();
        return stream;
    }

    /// <summary>
    /// Lightens or darkens visible pixels by adding 190 times brightness/100 to each channel,
    /// clamped to 0..255. Brightness 50 adds 95, so red 200 becomes 255. Pixels with alpha 0 are
    /// left as they are in the working bitmap, while every other pixel comes out fully opaque. A
    /// zero width or height returns the input image itself, not a copy.
    /// </summary>
    internal static Image AdjustBrightness(Image image, int width, int height, double brightness)
    {
        if (width == 0 || height == 0)
        {
            return image;
        }

        // The filter works on the bitmap from RectangleHelper.CreateBitmap at the requested size
        // and returns that bitmap.
        System.Drawing.Bitmap bitmap = RectangleHelper.CreateBitmap(image, width, height);
        BitmapLock bitmapLock = new BitmapLock(bitmap);
        bitmapLock.Lock();
        // Pixels are independent, so walking from the bottom-right corner gives the same result as
        // any other order.
        for (int x = bitmapLock.Width() - 1; x >= 0; x--)
        {
            for (int y = bitmapLock.Height() - 1; y >= 0; y--)
            {
                Color pixel = bitmapLock.GetPixel(x, y);
                if (pixel.A != 0)
                {
                    double shift = 190 * (brightness / 100);
                    int red = pixel.R + (int)shift;
                    red = Math.Max(0, Math.Min(red, 255));
                    int green = pixel.G + (int)shift;
                    green = Math.Max(0, Math.Min(green, 255));
                    int blue = pixel.B + (int)shift;
                    blue = Math.Max(0, Math.Min(blue, 255));
                    bitmapLock.SetPixel(x, y, 255, red, green, blue);
                }
            }
        }

        bitmapLock.Unlock();
        return bitmap;
    }

    /// <summary>
    /// Scales each channel's distance from mid-gray by (100 + contrast)/100, keeping alpha.
    /// Example: contrast 50 gives 1.5, so red 200 (0.784) becomes 0.5 + 0.284 times 1.5 = 0.926,
    /// i.e. 236. Contrast -100 gives factor 0, turning every pixel mid-gray (127). A zero width or
    /// height returns the input image itself.
    /// </summary>
    internal static Image AdjustContrast(Image image, int width, int height, double contrast)
    {
        if (width == 0 || height == 0)
        {
            return image;
        }

        System.Drawing.Bitmap bitmap = RectangleHelper.CreateBitmap(image, width, height);
        BitmapLock bitmapLock = new BitmapLock(bitmap);
        bitmapLock.Lock();
        // contrast is reused to hold the multiplier from here on.
        contrast = (100 + contrast) / 100;
        for (int y = 0; y < bitmapLock.Height(); y++) {
            for (int x = 0; x < bitmapLock.Width(); x++) {
                double alpha, red, green, blue;
                Color pixel = bitmapLock.GetPixel(x, y);
                alpha = pixel.A;
                red = pixel.R / 255.0;
                red = red - 0.5;
                red = red * contrast;
                red = red + 0.5;
                red = red * 255;
                if (red > 255)
                {
                    red = 255;
                } else if (red < 0) {
                    red = 0;
                }

                green = pixel.G / 255.0;
                green = green - 0.5;
                green = green * contrast;
                green = green + 0.5;
                green = green * 255;
                if (green > 255)
                {
                    green = 255;
                } else if (green < 0) {
                    green = 0;
                }

                blue = pixel.B / 255.0;
                blue = blue - 0.5;
                blue = blue * contrast;
                blue = blue + 0.5;
                blue = blue * 255;
                if (blue > 255)
                {
                    blue = 255;
                } else if (blue < 0) {
                    blue = 0;
                }

                // Channels are truncated, not rounded, when stored back.
                bitmapLock.SetPixel(x, y, (int)alpha, (int)red, (int)green, (int)blue);
            }
        }

        bitmapLock.Unlock();
        return bitmap;
    }

    /// <summary>
    /// Converts to gray with the Rec. 601 luma weights, keeping alpha. With useThreshold, gray at
    /// or above threshold becomes white and anything below becomes black. Example: (200,100,50)
    /// gives 59.8 + 58.7 + 5.7, truncated to 124, so a threshold of 128 makes that pixel black.
    /// </summary>
    internal static System.Drawing.Bitmap ToThresholdGrayscale(Image image, int width, int height, bool useThreshold, int threshold)
    {
        System.Drawing.Bitmap bitmap = RectangleHelper.CreateBitmap(image, width, height);
        BitmapLock bitmapLock = new BitmapLock(bitmap);
        bitmapLock.Lock();
        for (int y = 0; y < bitmapLock.Height(); y++) {
            for (int x = 0; x < bitmapLock.Width(); x++) {
                Color pixel = bitmapLock.GetPixel(x, y);
                byte gray = (byte)(0.299 * pixel.R + 0.587 * pixel.G + 0.114 * pixel.B);
                if (useThreshold)
                {
                    if (gray >= threshold)
                    {
                        gray = 255;
                    }
                    else
                    {
                        gray = 0;
                    }
                }

                bitmapLock.SetPixel(x, y, pixel.A, gray, gray, gray);
            }
        }

        bitmapLock.Unlock();
        return bitmap;
    }

    /// <summary>
    /// Adds brightness/100 to each channel in the 0..1 range, then scales the distance from 0.5 by
    /// 1 plus the contrast factor, clamping to 0..1. A negative contrast maps to (-c/100) - 1, so
    /// contrast -30 gives a multiplier of 0.3 and contrast 30 gives 1.3. Color.FromArgb with three
    /// arguments makes every output pixel fully opaque.
    /// </summary>
    internal static Bitmap AdjustBrightnessContrast(Image image, int width, int height, double brightness, double contrast)
    {
        Bitmap bitmap = RectangleHelper.CreateBitmap(image, width, height);
        BitmapLock bitmapLock = new BitmapLock(bitmap);
        bitmapLock.Lock();
        double brightnessShift = brightness / 100;
        double contrastFactor = contrast / 100;
        if (contrastFactor < 0)
        {
            contrastFactor = (-contrastFactor) - 1;
        }

        for (int y = 0; y < bitmapLock.Height(); y++) {
            for (int x = 0; x < bitmapLock.Width(); x++) {
                double red, green, blue;
                Color pixel = bitmapLock.GetPixel(x, y);
                red = pixel.R / 255.0f;
                green = pixel.G / 255.0f;
                blue = pixel.B / 255.0f;
                red += brightnessShift;
                green += brightnessShift;
                blue += brightnessShift;
                // Brightness is applied before contrast, so the shifted value is what gets
                // stretched around 0.5.
                red = ((red - 0.5) * (1 + contrastFactor)) + 0.5;
                green = ((green - 0.5) * (1 + contrastFactor)) + 0.5;
                blue = ((blue - 0.5) * (1 + contrastFactor)) + 0.5;
                red = Math.Max((double)0, Math.Min((double)1, red));
                green = Math.Max((double)0, Math.Min((double)1, green));
                blue = Math.Max((double)0, Math.Min((double)1, blue));
                int redValue = (int)(red * 255);
                int greenValue = (int)(green * 255);
                int blueValue = (int)(blue * 255);
                Color adjusted = Color.FromArgb(redValue, greenValue, blueValue);
                bitmapLock.SetPixel(x, y, adjusted);
            }
        }

        bitmapLock.Unlock();
        return bitmap;
    }

    /// <summary>
    /// Applies contrast, then brightness, on the 0..255 scale, keeping alpha. The brightness offset
    /// is brightness/0.5 times 255, limited to ±255, so 0.1 gives 51. The contrast factor is
    /// contrast/65536 - 1, so 65536 changes nothing and 131072 doubles each channel's distance from
    /// 127.5.
    /// </summary>
    internal static Bitmap AdjustLevels(Image image, int width, int height, double brightness, double contrast)
    {
        int offset = (int)(brightness / 0.5 * 255);
        offset = offset < -255 ? -255 : offset;
        offset = offset > 255 ? 255 : offset;
        Bitmap bitmap = RectangleHelper.CreateBitmap(image, width, height);
        BitmapLock bitmapLock = new BitmapLock(bitmap);
        bitmapLock.Lock();
        // contrast is read as a fixed-point value where 65536 stands for 1.0.
        double factor = ((contrast / 65536.0) - 1.0);
        for (int y = 0; y < bitmapLock.Height(); y++) {
            for (int x = 0; x < bitmapLock.Width(); x++) {
                double red, green, blue, contrastRed, contrastGreen, contrastBlue;
                Color pixel = bitmapLock.GetPixel(x, y);
                red = pixel.R;
                green = pixel.G;
                blue = pixel.B;
                // Example with factor 1: red 200 gives (200 - 127.5) + 200 = 272.5, which the next
                // step clamps to 255.
                contrastRed = ((red - 127.5f) * factor) + red;
                contrastGreen = ((green - 127.5f) * factor) + green;
                contrastBlue = ((blue - 127.5f) * factor) + blue;
                // Both stages clamp to 0..255 and truncate through a byte cast, so each stage
                // loses its fraction before the next one.
                red = (byte)(contrastRed > 255 ? 255 : contrastRed < 0 ? 0 : contrastRed > 255 ? 255 : contrastRed);
                green = (byte)(contrastGreen > 255 ? 255 : contrastGreen < 0 ? 0 : contrastGreen > 255 ? 255 : contrastGreen);
                blue = (byte)(contrastBlue > 255 ? 255 : contrastBlue < 0 ? 0 : contrastBlue > 255 ? 255 : contrastBlue);
                double shiftedRed, shiftedGreen, shiftedBlue;
                shiftedRed = offset + red;
                shiftedGreen = offset + green;
                shiftedBlue = offset + blue;
                red = (byte)(shiftedRed > 255 ? 255 : shiftedRed < 0 ? 0 : shiftedRed > 255 ? 255 : shiftedRed);
                green = (byte)(shiftedGreen > 255 ? 255 : shiftedGreen < 0 ? 0 : shiftedGreen > 255 ? 255 : shiftedGreen);
                blue = (byte)(shiftedBlue > 255 ? 255 : shiftedBlue < 0 ? 0 : shiftedBlue > 255 ? 255 : shiftedBlue);
                bitmapLock.SetPixel(x, y, pixel.A, (int)red, (int)green, (int)blue);
            }
        }

        bitmapLock.Unlock();
        return bitmap;
    }

    /// <summary>
    /// Runs up to two color steps per pixel: a saturation scale when saturation is not 100000, and
    /// a temperature tint when temperature is not 6500. The defaults therefore leave pixels as they
    /// are in the working bitmap. The saturation factor is 0.9 + saturation/1,000,000, so 100000 is
    /// 1.0 and 200000 is 1.1.
    /// </summary>
    internal static System.Drawing.Bitmap ApplyColorTemperature(Image image, int width, int height, int saturation, int temperature)
    {
        float saturationFactor = 0.9f + (saturation / 100000f) / 10;
        Bitmap bitmap = RectangleHelper.CreateBitmap(image, width, height);
        BitmapLock bitmapLock = new BitmapLock(bitmap);
        bitmapLock.Lock();
        for (int y = 0; y < bitmapLock.Height(); y++) {
            for (int x = 0; x < bitmapLock.Width(); x++) {
                Color pixel = bitmapLock.GetPixel(x, y);
                if (saturation != 100000)
                {
                    pixel = ScaleLightness(pixel, saturationFactor);
                }

                if (temperature != 6500)
                {
                    pixel = AdjustTemperature(pixel, temperature);
                }

                bitmapLock.SetPixel(x, y, pixel);
            }
        }

        bitmapLock.Unlock();
        return bitmap;
    }

    /// <summary>
    /// Recolors an image along a two-color gradient: a first pass makes each pixel gray by luma,
    /// keeping alpha. A second pass looks up that gray level in a 256-step table running from
    /// startColor to endColor. Dark pixels take startColor and light ones approach endColor. The
    /// working bitmap has the image's own size.
    /// </summary>
    internal static Bitmap ApplyGradientMap(Image image, Color startColor, Color endColor)
    {
        Bitmap bitmap = RectangleHelper.CreateBitmap(image, image.Width, image.Height);
        BitmapLock bitmapLock = new BitmapLock(bitmap);
        bitmapLock.Lock();
        for (int y = 0; y < bitmapLock.Height(); y++) {
            for (int x = 0; x < bitmapLock.Width(); x++) {
                Color pixel = bitmapLock.GetPixel(x, y);
                byte gray = (byte)(0.299 * pixel.R + 0.587 * pixel.G + 0.114 * pixel.B);
                bitmapLock.SetPixel(x, y, Color.FromArgb(pixel.A, gray, gray, gray));
            }
        }

        // The second pass must run after the first, because it reads lightness from the already
        // grayed pixels, where HSL lightness equals gray/255.
        int[] lookup = BuildGradientLut(startColor, endColor);
        for (int y = 0; y < bitmapLock.Height(); y++) {
            for (int x = 0; x < bitmapLock.Width(); x++) {
                Color pixel = bitmapLock.GetPixel(x, y);
                // Lightness in 0..1 times 255, truncated, gives a level 0..255, so level*4+2 stays
                // inside the 1024-entry table.
                int level = (int)(RgbToHsl(pixel)[2] * 255);
                byte red = (byte)lookup[level * 4];
                byte green = (byte)lookup[level * 4 + 1];
                byte blue = (byte)lookup[level * 4 + 2];
                bitmapLock.SetPixel(x, y, Color.FromArgb(pixel.A, red, green, blue));
            }
        }

        bitmapLock.Unlock();
        return bitmap;
    }

    /// <summary>
    /// Multiplies HSL component 1, the saturation from RgbToHsl, by factor, clamps it to 0..1, and
    /// converts back with hue, lightness and alpha unchanged.
    /// </summary>
    internal static Color ScaleLightness(Color color, float factor)
    {
        float[] hsl = RgbToHsl(color);
        hsl[1] *= factor;
        hsl[1] = Math.Min((float)1, Math.Max(0, hsl[1]));
        return HslToRgb(hsl);
    }

    /// <summary>
    /// Tints a color toward a blackbody color and then restores the original lightness. The input
    /// temperature maps linearly to a tint temperature of 16000 minus the input, so 6500 uses 9500
    /// K and 4500 uses 11500 K. Each channel is multiplied by the tint's channel over 255. The
    /// tinted color's hue and saturation are kept, with the lightness of the input color.
    /// </summary>
    internal static Color AdjustTemperature(Color color, int temperature)
    {
        int low = 1500, high = 14500;
        // In integer arithmetic (t-1500)*(-10000)/10000 + 14500 is exactly 16000 - t.
        Color tint = KelvinToRgb(((temperature - low) * (4500 - high) / (11500 - low)) + high);
        // GetLightness gives 0..255, so dividing by 255 matches HSL lightness in 0..1.
        float lightness = GetLightness(color) / 255f;
        float red = color.R * tint.R / 255f;
        float green = color.G * tint.G / 255f;
        float blue = color.B * tint.B / 255f;
        float[] hsl = RgbToHsl(Color.FromArgb(color.A, (byte)red, (byte)green, (byte)blue));
        return HslToRgb(new[] { hsl[0], hsl[1], lightness, hsl[3] });
    }

    /// <summary>
    /// Approximates the RGB color of a blackbody at the given Kelvin temperature, with curves on
    /// temperature/100. At 6500 K (65) red is 255, green is 99.47 ln 65 - 161.12, about 254, and
    /// blue is 138.52 ln 55 - 305.04, about 250. Each channel is limited to 0..255 and truncated.
    /// </summary>
    internal static Color KelvinToRgb(int kelvin)
    {
        double temperature = kelvin / 100d;
        double red;
        // Up to 6600 K red stays at full 255; above it, red falls off as a power of (t - 60).
        if (temperature <= 66)
        {
            red = 255;
        }
        else
        {
            red = temperature - 60;
            red = 329.698727446 * Math.Pow(red, -0.1332047592);
            red = ClampDouble(red, 0, 255);
        }

        double green;
        if (temperature <= 66)
        {
            // Green uses a log curve up to 66 and a power curve above; low temperatures give a
            // negative log result, which the clamp turns into 0.
            green = temperature;
            green = (99.4708025861 * Math.Log(green)) - 161.1195681661;
        }
        else
        {
            green = temperature - 60;
            green = (288.1221695283 * Math.Pow(green, -0.0755148492));
        }

        green = ClampDouble(green, 0, 255);
        double blue;
        // Blue is full at 66 and above, zero at 19 and below, and a log curve between.
        if (temperature >= 66)
        {
            blue = 255;
        }
        else if (temperature <= 19)
        {
            blue = 0;
        }
        else
        {
            blue = temperature - 10;
            blue = (138.5177312231 * Math.Log(blue)) - 305.0447927307;
            blue = ClampDouble(blue, 0, 255);
        }

        return Color.FromArgb((int)red, (int)green, (int)blue);
    }

    /// <summary>
    /// Converts to [hue, saturation, lightness, alpha], each in 0..1. Example: pure red (255,0,0)
    /// gives max 1 and min 0, lightness 0.5, saturation 1, hue 0. Gray colors have max equal to min
    /// and get hue and saturation 0.
    /// </summary>
    internal static float[] RgbToHsl(Color color)
    {
        float red = color.R / 255f;
        float green = color.G / 255f;
        float blue = color.B / 255f;
        // Strict comparisons decide ties: with red equal to green and above blue, green is taken
        // as the maximum; the hue branch below follows the same order.
        float max = red > green && red > blue ? red
            : green > blue ? green : blue;
        float min = red < green && red < blue ? red
            : green < blue ? green : blue;
        float average = (max + min) / 2;
        float hue, lightness, saturation;
        lightness = saturation = average;
        if (max == min)
        {
            hue = saturation = 0;
        }
        else
        {
            float delta = max - min;
            // Saturation uses the standard HSL split: delta over (max+min) up to lightness 0.5,
            // and over (2 - max - min) above it.
            saturation = lightness > 0.5f ? delta / (2 - max - min) : delta / (max + min);
            if (red > green && red > blue)
            {
                hue = (green - blue) / delta + (green < blue ? 6f : 0f);
            }
            else if (green > blue)
            {
                hue = (blue - red) / delta + 2;
            }
            else
            {
                hue = (red - green) / delta + 4;
            }

            // Hue is computed in sixths of the color wheel (0..6) and divided by 6 to give 0..1;
            // adding 6 when green is below blue keeps red-sector hues non-negative.
            hue /= 6;
        }

        // Alpha travels along as the fourth element, so HslToRgb can restore it.
        return new[] { hue, saturation, lightness, color.A / 255f };
    }

    /// <summary>
    /// Inverse of RgbToHsl; expects [hue, saturation, lightness, alpha] in 0..1. Zero saturation
    /// yields a gray equal to the lightness. Otherwise the standard q and p bounds feed HueToRgb at
    /// hue offsets of +1/3, 0 and -1/3 for red, green and blue. Components are truncated when
    /// scaled to 0..255.
    /// </summary>
    internal static Color HslToRgb(float[] hsl)
    {
        float blue, green, red;
        if (hsl[1] == 0)
        {
            float gray = hsl[2];
            blue = gray;
            green = gray;
            red = gray;
        }
        else
        {
            // q is the upper channel value: lightness times (1 + saturation) up to 0.5 lightness,
            // otherwise lightness + saturation - lightness times saturation; p mirrors it below
            // lightness.
            float q = hsl[2] < 0.5f ? hsl[2] * (1f + hsl[1])
                : hsl[2] + hsl[1] - (hsl[2] * hsl[1]);
            float p = 2f * hsl[2] - q;
            red =
                HueToRgb(p, q, hsl[0] + 1f / 3f);
            green = HueToRgb(p, q, hsl[0]);
            blue = HueToRgb(p, q, hsl[0] - 1f / 3f);
        }

        // Inputs outside 0..1 would produce components outside 0..255; Color.FromArgb rejects
        // those, so callers clamp before calling.
        return Color.FromArgb((int)(hsl[3] * 255), (int)(red * 255), (int)(green * 255), (int)(blue * 255));
    }

    /// <summary>
    /// Returns one channel from the hue position t after wrapping it once into 0..1: a rising ramp
    /// from p to q below 1/6, flat q until 1/2, a falling ramp until 2/3, and p after that.
    /// </summary>
    private static float HueToRgb(float p, float q, float t)
    {
        if (t < 0)
        {
            t += 1f;
        }

        if (t > 1)
        {
            t -= 1f;
        }

        if (t < 1f / 6f)
        {
            return p + (q - p) * 6f * t;
        }

        if (t < 1f / 2f)
        {
            return q;
        }

        if (t < 2f / 3f)
        {
            return p + (q - p) * (2f / 3f - t) * 6f;
        }

        return p;
    }

    /// <summary>
    /// Builds a 256-step color ramp as 1024 ints, four per level: red, green, blue and a fixed 255.
    /// Level k is ((256-k) times start + k times end) / 256 per channel, so level 0 is exactly
    /// startColor and level 255 is only close to endColor. Example: start 0 and end 255 give 127 at
    /// level 128.
    /// </summary>
    internal static int[] BuildGradientLut(Color start, Color end)
    {
        int[] lookup = new int[1024];
        for (int i = 0; i < 1024; i += 4) {
            lookup[i] = ((256 - (i / 4)) * start.R + (i / 4) * end.R) / 256;
            lookup[i + 1] = ((256 - (i / 4)) * start.G + (i / 4) * end.G) / 256;
            lookup[i + 2] = ((256 - (i / 4)) * start.B + (i / 4) * end.B) / 256;
            lookup[i + 3] = 255;
        }

        return lookup;
    }

    /// <summary>
    /// Returns the midpoint of the largest and smallest channel on the 0..255 scale, e.g.
    /// (200,100,50) gives 125.
    /// </summary>
    internal static float GetLightness(Color color)
    {
        float min = Math.Min(Math.Min(color.R, color.G), color.B);
        float lightness = (Math.Max(Math.Max(color.R, color.G), color.B) + min) / 2;
        return lightness;
    }

    /// <summary>
    /// Inclusive clamp; the caller must pass min not above max, since min is checked first.
    /// </summary>
    internal static double ClampDouble(double value, double min, double max)
    {
        if (value < min)
        {
            return min;
        }

        if (value > max)
        {
            return max;
        }

        return value;
    }

    internal static int ClampInt(int value, int min, int max)
    {
        if (value < min)
        {
            return min;
        }

        if (value > max)
        {
            return max;
        }

        return value;
    }

    /// <summary>
    /// Substring tests are case-sensitive, so "Wingdings 2" matches but "wingdings" does not.
    /// </summary>
    internal static bool IsSymbolFont(System.Drawing.Font font)
    {
        bool isSymbol = false;
        if (font.Name.IndexOf("Wingdings") > -1 || font.Name.IndexOf("Webdings") > -1 || font.Name.IndexOf("Symbol") > -1 || font.Name.IndexOf("Windings") > -1 || font.Name.IndexOf("MT Extra") > -1)
        {
            isSymbol = true;
        }

        return isSymbol;
    }

    /// <summary>
    /// Walks the text of a font-setting collection and reformats runs of characters that the
    /// default font has no glyph for, using the first other font entry that can render them. CR and
    /// LF are skipped and neither start nor end a run. A run is formatted when the next supported
    /// character is reached, so an unsupported run at the very end of the text stays as it is. It
    /// returns false for null settings, a default font without text options or metrics, or a run
    /// that no entry can render.
    /// </summary>
    internal static bool ApplyFontSettings(Aspose.Cells.Drawing.Texts.FontSettingCollection settings)
    {
        if (settings == null)
        {
            return false;
        }

        string text = settings.Text;
        Aspose.Cells.Font defaultFont = settings.GetDefaultFont();
        FontStyle style = GetFontStyle(defaultFont);
        Aspose.Cells.StyleFlag styleFlag = new Aspose.Cells.StyleFlag();
        TextOptions textOptions = defaultFont as TextOptions;
        if (textOptions == null)
        {
            return false;
        }

        FontProvider provider = FontCatalog.GetInstance();
        string familyName = provider.GetFamilyName(defaultFont.Name);
        FontMetrics fontMetrics = provider.TryGetFont(familyName, style, false);
        if (fontMetrics == null)
        {
            return false;
        }

        // runLength counts consecutive characters the default font cannot draw; runStart is
        // computed from it when the run ends.
        int runLength = 0, runStart = 0;
        CharInfo[] chars = CharUtility.GetInstance().GetCharInfos(text);
        for (int index = 0; index < chars.Length; index++) {
            switch (chars[index].CodePoint)
            {
                case 10:
                case 13:
                    continue;
            }

            // A supported character closes any pending run; the run covers the runLength
            // characters just before this index.
            if (fontMetrics.GetFontTable().ContainsGlyph(chars[index].CodePoint))
            {
                if (runLength != 0)
                {
                    int skipped = 0;
                    runStart = index - runLength;
                    string runText = text.Substring(runStart, runLength);
                    // Entries naming the default family are skipped because that font already
                    // failed for these characters.
                    foreach (BulletFormat entry in textOptions.GetFontEntries())
                    {
                        if (entry.FontName == familyName)
                        {
                            skipped++;
                            continue;
                        }

                        // The first entry that can render the run is applied to exactly that
                        // substring, with the option's size and all style flags, and the search
                        // stops.
                        if (provider.CanRender(entry.FontName, style, runText, false))
                        {
                            Aspose.Cells.Font newFont = new Aspose.Cells.Font(settings.ParentWorksheets, null, true);
                            newFont.SetName(entry.FontName);
                            newFont.SetSize(textOptions.Size);
                            styleFlag.All = true;
                            settings.Format(runStart, runLength, newFont, styleFlag);
                            break;
                        }
                        else
                        {
                            skipped++;
                        }
                    }

                    // If every entry was skipped, no font could render the run, so the method
                    // stops with false and leaves later runs unprocessed.
                    if (textOptions.GetFontEntries().Count <= skipped)
                    {
                        return false;
                    }

                    runLength = 0;
                }
            }
            else
            {
                runLength++;
            }
        }

        return true;
    }

    /// <summary>
    /// Maps cell font flags to GDI+ style bits; any underline type other than None becomes a plain
    /// underline.
    /// </summary>
    internal static FontStyle GetFontStyle(Aspose.Cells.Font font)
    {
        FontStyle style = FontStyle.Regular;
        if (font.IsBold)
        {
            style |= FontStyle.Bold;
        }

        if (font.IsItalic)
        {
            style |= FontStyle.Italic;
        }

        if (font.IsStrikeout)
        {
            style |= FontStyle.Strikeout;
        }

        if (font.Underline != FontUnderlineType.None)
        {
            style |= FontStyle.Underline;
        }

        return style;
    }

    /// <summary>
    /// Tints each pixel toward color by an amount equal to its luma, so light pixels take more of
    /// the tint and black pixels none, with alpha kept. Example: (200,100,50) has luma 124; with
    /// tint red 255 the red channel becomes 200 + 124 times 55 / 255, i.e. 226. An empty color
    /// returns the input image itself.
    /// </summary>
    internal static System.Drawing.Image TintImage(System.Drawing.Image image, System.Drawing.Color color)
    {
        if (color.IsEmpty)
        {
            return image;
        }

        System.Drawing.Bitmap bitmap = RectangleHelper.CreateBitmap(image, image.Width, image.Height);
        BitmapLock bitmapLock = new BitmapLock(bitmap);
        bitmapLock.Lock();
        for (int y = 0; y < bitmapLock.Height(); y++) {
            for (int x = 0; x < bitmapLock.Width(); x++) {
                byte red, green, blue;
                Color pixel = bitmapLock.GetPixel(x, y);
                byte gray = (byte)(0.299 * pixel.R + 0.587 * pixel.G + 0.114 * pixel.B);
                red = BlendChannel(pixel.R, color.R, gray);
                green = BlendChannel(pixel.G, color.G, gray);
                blue = BlendChannel(pixel.B, color.B, gray);
                bitmapLock.SetPixel(x, y, pixel.A, red, green, blue);
            }
        }

        bitmapLock.Unlock();
        return bitmap;
    }

    /// <summary>
    /// Decodes an image stream, multiplies each pixel's alpha by alpha, clamped to 0..255, and
    /// returns the result as a new PNG memory stream. The new stream's position is left at its end
    /// after Save, so a reader must seek to 0 first. Any failure returns the input stream
    /// unchanged.
    /// </summary>
    internal static System.IO.Stream ApplyAlphaToPng(System.IO.Stream stream, double alpha)
    {
        try
        {
            System.IO.MemoryStream output = new MemoryStream();
            // The source is drawn onto a new bitmap of the same size, so the alpha change is
            // written into a fresh ARGB bitmap.
            System.Drawing.Bitmap source = new Bitmap(stream);
            try
            {
                System.Drawing.Bitmap target = new Bitmap(source.Width, source.Height);
                try
                {
                    // The source dpi is copied only when CellsHelper considers it valid, so the
                    // output PNG keeps the original physical size.
                    if (!CellsHelper.IsResolutionInvalid(source))
                    {
                        target.SetResolution(source.HorizontalResolution, source.VerticalResolution);
                    }

                    System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(target);
                    try
                    {
                        graphics.DrawImage(source, new System.Drawing.Point(0, 0));
                        for (int x = 0; x < target.Width; x++) {
                            for (int y = 0; y < target.Height; y++) {
                                System.Drawing.Color pixel = target.GetPixel(x, y);
                                System.Drawing.Color adjusted = System.Drawing.Color.FromArgb(ClampInt((int)(pixel.A * alpha), 0, 255), pixel.R, pixel.G, pixel.B);
                                target.SetPixel(x, y, adjusted);
                            }
                        }

                        target.Save(output, ImageFormat.Png);
                    }
                    finally
                    {
                        if (graphics != null)
                        {
                            ((IDisposable)graphics).Dispose();
                        }
                    }
                }
                finally
                {
                    ((IDisposable)target).Dispose();
                }
            }
            finally
            {
                ((IDisposable)source).Dispose();
            }

            return output;
        }
        catch
        {
            return stream;
        }
    }

    /// <summary>
    /// Scales an alpha in thousandths of a percent: 100000 is 1.0, so 50000 halves every pixel's
    /// alpha.
    /// </summary>
    internal static Image ApplyAlphaPercent(Image image, int alpha)
    {
        float factor = alpha / 100000f;
        return ApplyAlpha(image, factor);
    }

    /// <summary>
    /// Multiplies each pixel's alpha by the factor, clamped to 0..255 after truncation; colors are
    /// unchanged, so values above 1 only raise partial alpha.
    /// </summary>
    internal static Image ApplyAlpha(Image image, double alpha)
    {
        Bitmap bitmap = RectangleHelper.CreateBitmap(image, image.Width, image.Height);
        BitmapLock bitmapLock = new BitmapLock(bitmap);
        bitmapLock.Lock();
        for (int y = 0; y < bitmapLock.Height(); y++) {
            for (int x = 0; x < bitmapLock.Width(); x++) {
                System.Drawing.Color pixel = bitmapLock.GetPixel(x, y);
                System.Drawing.Color adjusted = System.Drawing.Color.FromArgb(ClampInt((int)(pixel.A * alpha), 0, 255), pixel.R, pixel.G, pixel.B);
                bitmapLock.SetPixel(x, y, adjusted);
            }
        }

        bitmapLock.Unlock();
        return bitmap;
    }

    /// <summary>
    /// Moves value toward target by amount/255 of the distance, in integer arithmetic; amount 0
    /// keeps value and amount 255 reaches target.
    /// </summary>
    private static byte BlendChannel(int value, int target, int amount)
    {
        value += amount * (target - value) / 255;
        return (byte)Math.Max(0, Math.Min(255, value));
    }

    /// <summary>
    /// Spacing is available only on text options; other fonts report 0.
    /// </summary>
    internal static double GetTextSpacing(Aspose.Cells.Font font)
    {
        double spacing = 0;
        if (font is TextOptions)
        {
            spacing = ((TextOptions)font).Spacing;
        }

        return spacing;
    }

    /// <summary>
    /// Renders a signature-line picture into stream as PNG. Stamp signatures get a 128 by 160
    /// canvas with the title above and signer below two rules. Other signatures get 256 by 128 with
    /// a large "X", a rule, signer and title. When showSignature is set and a matching digital
    /// signature exists, its image, sign date and certificate subject are added. Without a
    /// signature line nothing is written.
    /// </summary>
    internal static void DrawSignatureStamp(Picture picture, Stream stream, bool showSignature)
    {
        // A null picture or a picture without a signature line writes nothing to the stream.
        if (picture == null || picture.SignatureLine == null)
        {
            return;
        }

        int width, height;
        RenderContext context;
        System.Drawing.SolidBrush brush;
        System.Drawing.Font font;
        SignatureLine signatureLine;
        System.Drawing.Image signatureImage;
        string signerName = string.Empty;
        string signTime = string.Empty;
        signatureImage = null;
        signatureLine = picture.SignatureLine;
        // The workbook's signature collection is searched for the first signature whose Id and
        // ProviderId both match this line; the search stops there.
        if (showSignature)
        {
            DigitalSignatureCollection signatures = picture.Worksheet.Workbook.SignatureCollection;
            if (signatures != null)
            {
                foreach (DigitalSignature signature in signatures)
                {
                    if (signatureLine.Id == signature.Id && signatureLine.ProviderId == signature.ProviderId)
                    {
                        signatureImage = System.Drawing.Image.FromStream(new MemoryStream(signature.Image));
                        // The sign time uses a fixed "d/MM/yyyy" pattern, so 5 March shows as 5/03
                        // followed by the year.
                        signTime = signature.SignTime.ToString("d/MM/yyyy");
                        signerName = signature.GetCertificateInfo().GetSubjectName();
                        break;
                    }
                }
            }
        }

        ImageOrPrintOptions options = new ImageOrPrintOptions();
        options.ImageType = ImageType.Png;
        bool isStamp = signatureLine.SignatureLineType == SignatureType.Stamp;
        int dpi = ImageFactory.DefaultResolution;
        // Canvas sizes are fixed pixel values; DefaultResolution sets the render dpi.
        width = 256;
        height = 128;
        if (isStamp)
        {
            width = 128;
            height = 160;
        }

        AbstractTextRenderer textRenderer = options.CreateTextRenderer(picture.Worksheet.Workbook.Worksheets.GetActiveSheet().Name);
        // The render context writes into the caller's stream; the drawing below is committed
        // through BeginPage and Dispose at the end.
        context = ImageFactory.CreateRenderContext(dpi, width, height, ImageFormat.Png, options, stream, null, textRenderer);
        context.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), new System.Drawing.Rectangle(0, 0, width, height));
        LinePen pen = new LinePen(System.Drawing.Color.Black, 2);
        brush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
        font = new System.Drawing.Font("Arial", 9);
        if (isStamp)
        {
            // Stamp layout: rules at y 40 and 124 frame the signature area; the title is centered
            // in the top band and the signer at y 128 in the bottom band.
            context.DrawLine(pen, 0, 40, width, 40);
            context.DrawLine(pen, 0, 124, width, 124);
            DrawCenteredText(context, signatureLine.Title, font, brush, width, 20f);
            string signer = signatureLine.Signer;
            // With a signature, its image fills the framed area and the date is centered at the
            // top. The signer label then uses the certificate subject instead of the line's
            // configured signer.
            if (showSignature && signatureImage != null)
            {
                context.DrawImage(signatureImage, 2, 42, width - 4, 80);
                SizeF timeSize = context.MeasureString3(signTime, font, int.MaxValue, StringFormat.GenericTypographic);
                context.DrawString(signTime, font, brush, (width - timeSize.Width) / 2, 2);
                signer = signerName;
            }

            DrawCenteredText(context, signer, font, brush, width, 128f);
        }
        else
        {
            // Line layout: a 30-point "X" marks the signing spot above the rule at y 75, and
            // signer and title lines follow below it.
            context.DrawString("X", new System.Drawing.Font("Arial", 30), brush, 4, 30);
            context.DrawLine(pen, 0, 75, width, 75);
            context.DrawString(signatureLine.Signer, font, brush, 9, 77);
            context.DrawString(signatureLine.Title, font, brush, 9, 92);
            if (showSignature && signatureImage != null)
            {
                // The image is 45 pixels high and width*45/height wide, i.e. 90 on the 256 by 128
                // canvas, matching the canvas's 2:1 ratio.
                context.DrawImage(signatureImage, 40, 25, (width * 45) / height, 45);
                context.DrawString(signTime, font, brush, 185, 2);
                context.DrawString("Digitally signed by " + signerName, font, brush, 9, 108);
            }
        }

        // BeginPage and Dispose close the context, which is what leaves the PNG in the stream.
        context.BeginPage();
        context.Dispose();
    }

    /// <summary>
    /// Draws text at height y, centered inside a 12-pixel margin on each side, cutting it with
    /// "..." when it is too wide. Example: width 128 leaves 104 pixels of room.
    /// </summary>
    internal static void DrawCenteredText(RenderContext context, string text, System.Drawing.Font font, System.Drawing.SolidBrush brush, float width, float y)
    {
        string displayText = null;
        float available;
        int maxChars;
        float x = 0;
        available = width - 12 - 12;
        displayText = text;
        SizeF size = context.MeasureString3(displayText, font, int.MaxValue, StringFormat.GenericTypographic);
        // The first cut estimates how many characters fit from the width of "--", then trims one
        // character at a time and measures again until the text plus "..." fits or the count
        // reaches zero.
        if (size.Width > available)
        {
            SizeF dashSize = context.MeasureString3("--", font, int.MaxValue, StringFormat.GenericTypographic);
            maxChars = Math.Min((int)(available / dashSize.Width), displayText.Length);
            do
            {
                // Each pass cuts from the previous, already cut text; since maxChars drops by one
                // each time, the cut stays within its original characters.
                displayText = displayText.Substring(0, maxChars) + "...";
                size = context.MeasureString3(displayText, font, int.MaxValue, StringFormat.GenericTypographic);
                if (size.Width <= available)
                {
                    break;
                }

                maxChars--;
            }

            while (maxChars > 0);
        }

        // Text that fits is centered by splitting the spare room; text still too wide gets a
        // negative share and extends past the left margin.
        x = 12 + (available - size.Width) / 2;
        context.DrawString(displayText, font, brush, x, y);
    }

    /// <summary>
    /// Remaps rectangle alignments: BottomLeft and BottomRight both become Bottom, Center becomes
    /// BottomRight, and every other value is returned unchanged.
    /// </summary>
    internal static RectangleAlignmentType NormalizeAlignment(RectangleAlignmentType alignment)
    {
        RectangleAlignmentType result = alignment;
        switch (alignment)
        {
            case RectangleAlignmentType.BottomLeft:
                result = RectangleAlignmentType.Bottom;
                break;

            case RectangleAlignmentType.BottomRight:
                result = RectangleAlignmentType.Bottom;
                break;

            case RectangleAlignmentType.Center:
                result = RectangleAlignmentType.BottomRight;
                break;
        }

        return result;
    }
}
