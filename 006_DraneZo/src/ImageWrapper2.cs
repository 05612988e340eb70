/*
 * Wraps a System.Drawing Bitmap behind methods that take and return the program's own types, such
 * as PixelFormatKind, BitmapFormat, ColorValue and FloatRect. Each member converts those types to
 * the GDI+ equivalents through the conversion helpers and then forwards the call. Each constructor
 * creates or receives one Bitmap, and every other member reads or changes that Bitmap in place.
 * Disposing the wrapper disposes that Bitmap, so a Bitmap handed out by GetBitmap becomes unusable
 * afterwards. Pixels can be accessed one at a time with GetPixelColor and SetPixelColor, or in
 * bulk by calling LockPixels and then UnlockPixels with the same BitmapDataWrapper.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal sealed class ImageWrapper2 : ICloneable, IDisposable
{

    /// <summary>
    /// Takes ownership of the given bitmap: Dispose will dispose it, so the caller should not
    /// dispose it separately.
    /// </summary>
    internal ImageWrapper2(Bitmap bitmap)
    {
        this.bitmap = bitmap;
    }

    public ImageWrapper2(string filename)
    {
        this.bitmap = new Bitmap(filename);
    }

    public ImageWrapper2(string filename, bool useIcm)
    {
        this.bitmap = new Bitmap(filename, useIcm);
    }

    /// <summary>
    /// GDI+ can keep reading from the stream after construction, so the stream generally has to
    /// stay open for as long as this wrapper is in use.
    /// </summary>
    public ImageWrapper2(Stream stream)
    {
        this.bitmap = new Bitmap(stream);
    }

    public ImageWrapper2(Stream stream, bool useIcm)
    {
        this.bitmap = new Bitmap(stream, useIcm);
    }

    public ImageWrapper2(int width, int height, PixelFormatKind format)
    {
        this.bitmap = new Bitmap(width, height, PixelFormatConversions.ToNative(format));
    }

    /// <summary>
    /// Builds a new Bitmap scaled to width by height from the other wrapper's image, so the two
    /// wrappers hold separate Bitmap objects afterwards.
    /// </summary>
    public ImageWrapper2(ImageWrapper2 original, int width, int height)
    {
        this.bitmap = new Bitmap(original.bitmap, width, height);
    }

    internal Bitmap GetBitmap()
    {
        return this.bitmap;
    }

    /// <summary>
    /// Wraps the new Bitmap returned by Bitmap.Clone, which the returned wrapper owns and must
    /// dispose on its own.
    /// </summary>
    public object Clone()
    {
        return new ImageWrapper2((Bitmap)this.bitmap.Clone());
    }

    public void Dispose()
    {
        this.bitmap.Dispose();
    }

    public object GetTag()
    {
        return this.bitmap.Tag;
    }

    public void SetTag(object value)
    {
        this.bitmap.Tag = value;
    }

    public void Save5(string filename)
    {
        this.bitmap.Save(filename);
    }

    public void SaveWithEncoder(string filename, BitmapFormat format)
    {
        this.bitmap.Save(filename, ImageFormatExtensions.ToImageFormat(format));
    }

    public void SaveToStream(Stream stream, BitmapFormat format)
    {
        this.bitmap.Save(stream, ImageFormatExtensions.ToImageFormat(format));
    }

    public FloatSize GetPhysicalDimension()
    {
        return new FloatSize(this.bitmap.PhysicalDimension);
    }

    public SizeWrapper GetSize()
    {
        return new SizeWrapper(this.bitmap.Size);
    }

    public int GetWidth()
    {
        return this.bitmap.Width;
    }

    public int GetHeight()
    {
        return this.bitmap.Height;
    }

    public float GetHorizontalResolution()
    {
        return this.bitmap.HorizontalResolution;
    }

    public float GetVerticalResolution()
    {
        return this.bitmap.VerticalResolution;
    }

    public int GetFlags()
    {
        return this.bitmap.Flags;
    }

    public BitmapFormat GetImageFormat()
    {
        return ImageFormatExtensions.ToImageKind(this.bitmap.RawFormat);
    }

    public PixelFormatKind GetPixelFormat()
    {
        return PixelFormatConversions.ToFormat(this.bitmap.PixelFormat);
    }

    public ColorPaletteAdapter GetPalette()
    {
        return new ColorPaletteAdapter(this.bitmap.Palette);
    }

    public void SetPalette(ColorPaletteAdapter value)
    {
        this.bitmap.Palette = value.GetPalette();
    }

    public void Rotate(NativeRotateFlip fliptype)
    {
        this.bitmap.RotateFlip(RotateFlipExtensions.ToRotateFlipType(fliptype));
    }

    public static int GetPixelFormatSize(PixelFormatKind format)
    {
        return Image.GetPixelFormatSize(PixelFormatConversions.ToNative(format));
    }

    public static bool HasAlphaFormat(PixelFormatKind format)
    {
        return Image.IsAlphaPixelFormat(PixelFormatConversions.ToNative(format));
    }

    /// <summary>
    /// Copies the area given by rect into a new wrapper, converting its pixels to format. The rect
    /// is passed on as floating point here, unlike in LockPixels, which rounds it.
    /// </summary>
    public ImageWrapper2 CloneRegion(FloatRect rect, PixelFormatKind format)
    {
        return new ImageWrapper2(this.bitmap.Clone(rect.ToRectangleF(), PixelFormatConversions.ToNative(format)));
    }

    public void MakeTransparent()
    {
        this.bitmap.MakeTransparent();
    }

    public void MakeTransparentColor(ColorValue transparentColor)
    {
        this.bitmap.MakeTransparent(transparentColor.ToColor());
    }

    public BitmapDataWrapper LockPixels(FloatRect rect, LockMode flags, PixelFormatKind format)
    {
        // Rectangle.Ceiling rounds X, Y, Width and Height up separately, so (0.2, 1.5, 10.1, 4)
        // becomes (1, 2, 11, 4), and a fractional rect can lock a shifted or larger area.
        Rectangle rectangle = Rectangle.Ceiling(rect.ToRectangleF());
        // The bitmap stays locked until UnlockPixels receives this same wrapper, and other pixel
        // calls on it fail in the meantime.
        return new BitmapDataWrapper(this.bitmap.LockBits(rectangle, LockModeExtensions.ToImageLockMode(flags), PixelFormatConversions.ToNative(format)));
    }

    public void UnlockPixels(BitmapDataWrapper bitmapdata)
    {
        this.bitmap.UnlockBits(bitmapdata.GetBitmapData());
    }

    public ColorValue GetPixelColor(int x, int y)
    {
        // GetPixel and SetPixel throw for coordinates outside 0..width-1 and 0..height-1.
        return new ColorValue(this.bitmap.GetPixel(x, y));
    }

    public void SetPixelColor(int x, int y, ColorValue color)
    {
        this.bitmap.SetPixel(x, y, color.ToColor());
    }

    public void SetResolution(float dpiHorz, float dpiVert)
    {
        this.bitmap.SetResolution(dpiHorz, dpiVert);
    }

    private Bitmap bitmap;

}
