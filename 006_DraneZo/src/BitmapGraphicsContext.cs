/*
 * Renders onto an in-memory bitmap and, on SaveAndClose, encodes it into the output stream given
 * at construction. The stream constructor creates the bitmap with a pixel format picked from the
 * image format and wraps it in a Graphics clipped to the page. Copies made by Clone4 or
 * CreateTransformed share that bitmap and stream but get their own Graphics, so every sub-context
 * draws into the same pixels. SaveImage either hands MemoryBmp to a dedicated writer or looks up
 * an encoder in a table built once by the static constructor, applying a quality setting taken
 * from the metadata.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

internal sealed class BitmapGraphicsContext : GraphicsCanvas
{
    public static readonly string PrimaryName;

    public static readonly string SecondaryName;

    public static readonly string TertiaryName;

    /// <summary>
    /// Encoders keyed by FormatID, filled once in the static constructor and afterwards only read
    /// by FindCodec.
    /// </summary>
    private static readonly IDictionary<Guid, ImageCodecInfo> encoders;

    /// <summary>
    /// Copies made through the copy constructor hold this same stream object, so closing it through
    /// any context closes it for all of them.
    /// </summary>
    protected internal Stream outputStream;

    /// <summary>
    /// Contexts created through the copy constructor hold this same Bitmap rather than a duplicate.
    /// </summary>
    protected internal Bitmap bitmap;

    protected internal ImageFormat imageFormat;

    protected internal Component component;

    public BitmapGraphicsContext(Stream stream, Size size, ImageFormat imageFormat)
    {
        Initialize(stream, size, imageFormat);
    }

    protected internal BitmapGraphicsContext(BitmapGraphicsContext other)
        : base(other)
    {
        bitmap = other.bitmap;
        outputStream = other.outputStream;
        imageFormat = other.imageFormat;
        // A fresh Graphics over the shared bitmap, started with the source's transform and clip so
        // the copy draws exactly where the source would until either changes its own state.
        SetGraphics(Graphics.FromImage(bitmap));
        graphics.Transform = other.graphics.Transform;
        graphics.Clip = other.graphics.Clip;
    }

    /// <summary>
    /// outputStream and imageFormat stay null here, so they must be assigned before WriteImage or
    /// CloseStream can run.
    /// </summary>
    public BitmapGraphicsContext(Graphics graphics, Bitmap bitmap)
        : base(graphics)
    {
        this.bitmap = bitmap;
    }

    static BitmapGraphicsContext()
    {
        PrimaryName = StringDecoder2.GetString(1580218992);
        SecondaryName = StringDecoder2.GetString(1580723001);
        TertiaryName = StringDecoder2.GetString(1580218882);
        encoders = new Dictionary<Guid, ImageCodecInfo>();
        foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
        {
            // When two encoders report the same FormatID, the later one in the enumeration
            // replaces the earlier.
            encoders[codec.FormatID] = codec;
        }
    }

    private void Initialize(Stream stream, Size size, ImageFormat format)
    {
        outputStream = stream;
        imageFormat = format;
        SetPageSize(size);
        bitmap = CreateBitmap(format, size.Width, size.Height);
        SetGraphics(Graphics.FromImage(bitmap));
        // Clipping starts as the whole bitmap, and the copy constructor later inherits it.
        graphics.Clip = new Region(new Rectangle(0, 0, size.Width, size.Height));
    }

    internal override GraphicsElement Clone4()
    {
        GraphicsElement clone = new BitmapGraphicsContext(this);
        return clone;
    }

    /// <summary>
    /// Child context on the same bitmap, shifted by (x, y) and given a width-by-height viewport, so
    /// drawing at its origin lands at (x, y) of the parent's pixels.
    /// </summary>
    protected internal override GraphicsElement CreateTransformed(float x, float y, float width, float height)
    {
        BitmapGraphicsContext context = new BitmapGraphicsContext(this);
        context.Translate(x, y);
        context.SetViewport(0.0, 0.0, width, height);
        return context;
    }

    internal override void Release()
    {
        base.Release();
    }

    internal override void FillOutline(GraphicsPath path)
    {
        base.FillOutline(path);
    }

    internal override void FillBackground()
    {
        GetStrokeColor();
        SetBounds(0.0, 0.0, bitmap.Width, bitmap.Height);
    }

    /// <summary>
    /// Writes first and then closes. An IOException from either step is only printed to standard
    /// error and not rethrown, so the caller receives no failure signal.
    /// </summary>
    internal override void SaveAndClose()
    {
        try
        {
            WriteImage();
            CloseStream();
        }
        catch (IOException exception)
        {
            HandleException(exception);
        }
    }

    protected internal void WriteImage()
    {
        // Metadata() must return a LayeredDictionary, or this cast throws InvalidCastException.
        SaveImage(bitmap, imageFormat, (LayeredDictionary)Metadata(), outputStream);
    }

    internal void CloseStream()
    {
        outputStream.Close();
    }

    protected internal void HandleException(Exception exception)
    {
        Console.Error.WriteLine(exception.ToString());
    }

    /// <summary>
    /// Picks 24bpp RGB, which has no alpha channel, when the format's string form equals either of
    /// two fixed names ignoring case; every other format gets 32bpp ARGB.
    /// </summary>
    internal static Bitmap CreateBitmap(ImageFormat format, int width, int height)
    {
        string name = ConvertToString(format);
        PixelFormat pixelFormat = name.Equals(StringDecoder2.GetString(1580727223), StringComparison.CurrentCultureIgnoreCase)
            || name.Equals(StringDecoder2.GetString(1580697476), StringComparison.CurrentCultureIgnoreCase)
            ? PixelFormat.Format24bppRgb
            : PixelFormat.Format32bppArgb;
        return new Bitmap(width, height, pixelFormat);
    }

    internal static string ConvertToString(object value)
    {
        // The current culture is passed, so ConvertTo takes its plain ToString() branch; for
        // built-in ImageFormat values that yields the format's name.
        string result = (string)ConvertTo(null, CultureInfo.CurrentCulture, value, typeof(string));
        return result;
    }

    /// <summary>
    /// The only supported destination is string. A null destination throws ArgumentNullException
    /// and any other type throws Exception. A null value becomes the empty string, and an
    /// IFormattable uses the given culture only when it differs from the current one.
    /// </summary>
    internal static object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        object result;
        if (destinationType == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580229828));
        }
        if (destinationType == typeof(string))
        {
            if (value == null)
            {
                result = string.Empty;
            }
            else
            {
                if (culture != null && culture != CultureInfo.CurrentCulture)
                {
                    if (value is IFormattable formattable)
                    {
                        return formattable.ToString(null, culture);
                    }
                }
                result = value.ToString();
            }
        }
        else
        {
            throw new Exception(StringDecoder2.GetString(1580229849));
        }
        return result;
    }

    /// <summary>
    /// Fits the source into the larger side of size while keeping its aspect ratio. With a 200x400
    /// source and size 100x50, max is 100; width &lt; height, so targetWidth = 200*50/400 = 25 and
    /// targetHeight = 100. A 400x200 source gives targetHeight = 200*100/400 = 50 and targetWidth =
    /// 100. The integer division truncates.
    /// </summary>
    internal static Bitmap ResizeImage(ImageSource4 source, Size size)
    {
        int max = Math.Max(size.Width, size.Height);
        Bitmap result;
        if (max < 0)
        {
            result = null;
        }
        else
        {
            int width = source.GetFont().GetWidth();
            int height = source.GetFont().GetHeight();
            Bitmap original = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            source.Draw(original, new Rectangle(0, 0, width, height));
            int targetWidth = max;
            int targetHeight = max;
            if (width < height)
            {
                targetWidth = width * size.Height / height;
            }
            else
            {
                targetHeight = height * size.Width / width;
            }
            // This canvas keeps the source's own pixel dimensions, and the scaled image covers
            // only its top-left targetWidth-by-targetHeight area.
            Bitmap resized = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            Graphics graphics = Graphics.FromImage(resized);
            graphics.DrawImage(original, 0, 0, targetWidth, targetHeight);
            graphics.Dispose();
            original.Dispose();
            result = resized;
        }
        return result;
    }

    internal static void SaveImage(Bitmap bitmap, ImageFormat format, LayeredDictionary options, Stream output)
    {
        // MemoryBmp has no GDI+ encoder, so BitmapStreamWriter writes it instead.
        if (format.Equals(ImageFormat.MemoryBmp))
        {
            BitmapStreamWriter writer = new BitmapStreamWriter(output);
            writer.Write(bitmap, options);
        }
        else
        {
            ImageCodecInfo codec = FindCodec(format);
            if (codec == null)
            {
                throw new IOException(typeof(BitmapGraphicsContext).ToString() + StringDecoder2.GetString(1580205359) + format.ToString() + StringDecoder2.GetString(1580205516));
            }
            LayeredDictionary settings = new LayeredDictionary((Dictionary<string, object>)options);
            EncoderParameters parameters = new EncoderParameters(1);
            Encoder encoder = Encoder.Quality;
            // The key is the upper-cased format name plus a fixed suffix. A missing or zero value
            // means full quality, so 0.75 becomes 75 and 0 becomes 100.
            string key = format.ToString().ToUpper() + StringDecoder2.GetString(1580204492);
            float quality = settings.GetFloat(key);
            if (quality == 0f)
            {
                quality = 1f;
            }
            parameters.Param[0] = new EncoderParameter(encoder, (long)(100f * quality));
            byte[] data = null;
            // The image is encoded into a buffer first, so the output stream receives bytes only
            // after Save succeeds.
            using (MemoryStream buffer = new MemoryStream())
            {
                bitmap.Save(buffer, codec, parameters);
                data = buffer.ToArray();
            }
            if (data != null)
            {
                output.Write(data, 0, data.Length);
            }
        }
    }

    /// <summary>
    /// Returns null when no encoder matches the format's Guid, and SaveImage turns that null into
    /// an IOException.
    /// </summary>
    internal static ImageCodecInfo FindCodec(ImageFormat format)
    {
        ImageCodecInfo codec;
        encoders.TryGetValue(format.Guid, out codec);
        return codec;
    }
}
