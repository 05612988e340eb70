/*
 * Holds a Bitmap together with an optional IImageProcessor palette, an alpha flag, a scale factor
 * and stored dimensions, and owns the bitmap for disposal. Constructors either take the dimensions
 * from the bitmap or accept them explicitly, and the constructor taking only width and height
 * leaves the bitmap null.
 */
using System;
using System.Drawing;

internal abstract class BitmapPageBase : IImageSource2, IDisposable
{
    private bool hasAlpha;

    protected int height;

    protected int width;

    private Bitmap bitmap;

    private IImageProcessor palette;

    private double scale = 1.0;

    public double GetScale()
    {
        return scale;
    }

    public void SetScale(double value)
    {
        scale = value;
    }

    public int GetWidth()
    {
        return height;
    }

    public int GetHeight()
    {
        return width;
    }

    public bool HasAlpha()
    {
        return hasAlpha;
    }

    public Bitmap ToBitmap()
    {
        return bitmap;
    }

    public IImageProcessor GetPalette()
    {
        return palette;
    }

    protected Bitmap GetBitmap()
    {
        return bitmap;
    }

    public BitmapPageBase()
    {
    }

    /// <summary>
    /// Rejects a null bitmap but stores width and height as given, without checking them against
    /// the bitmap; hasAlpha stays false.
    /// </summary>
    public BitmapPageBase(Bitmap bitmap, IImageProcessor palette, int width, int height)
    {
        if (bitmap == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581119262));
        }
        this.bitmap = bitmap;
        this.palette = palette;
        this.height = height;
        this.width = width;
    }

    /// <summary>
    /// Runs the three-argument constructor first, so its null check and size capture happen before
    /// scale is replaced.
    /// </summary>
    public BitmapPageBase(Bitmap bitmap, IImageProcessor palette, bool hasAlpha, double scale)
        : this(bitmap, palette, hasAlpha)
    {
        this.scale = scale;
    }

    public BitmapPageBase(Bitmap bitmap, IImageProcessor palette, bool hasAlpha)
    {
        if (bitmap == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581119251));
        }
        this.bitmap = bitmap;
        this.palette = palette;
        height = bitmap.Height;
        width = bitmap.Width;
        this.hasAlpha = hasAlpha;
    }

    public BitmapPageBase(int width, int height)
    {
        this.width = width;
        this.height = height;
    }

    /// <summary>
    /// Nulls the field after disposing, so a second Dispose does nothing and ToBitmap and GetBitmap
    /// then return null.
    /// </summary>
    public void Dispose()
    {
        if (bitmap != null)
        {
            bitmap.Dispose();
            bitmap = null;
        }
    }
}
