/*
 * Base for sources that fill a GDI+ bitmap one row at a time. It can also read a second bitmap
 * owned by the primary or secondary input, scaled by horizontal and vertical factors. Calls must
 * run Lock, then SplitPixels and the derived CopyPixels for each row, then Release. Row spans
 * point straight into locked bitmap memory and are valid only between Lock and Release. The output
 * bitmap is created lazily with the configured resolution.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security;

internal abstract class PixelSource
{
    protected bool isPrepared;

    private int width;

    private int height;

    private int resolution;

    private Bitmap bitmap;

    private readonly PixelFormat pixelFormat;

    private BitmapData bitmapData;

    private BitmapData sourceData;

    /// <summary>
    /// Set by SplitPixels for the current row. It is false when no source is locked or when the row
    /// lies past the source height.
    /// </summary>
    protected bool hasSourceRow;

    private int sourceHeight;

    protected int sourceWidth;

    protected double horizontalScale;

    private double verticalScale;

    private int sourceRow;

    private int currentRow;

    protected IElementVisitor2 primarySource;

    protected IVectorSource secondarySource;

    protected IIndexSource rangeSource;

    protected byte[] alphaMask;

    protected bool hasKeyAlpha;

    protected byte keyAlpha;

    protected byte fallbackAlpha;

    /// <summary>
    /// Incremented by derived pixel writers and exposed through GetStride and SetStride.
    /// </summary>
    internal long nonOpaqueCount;

    public abstract void CopyPixels(byte[] source, Span<byte> destination, Span<byte> mask);

    public PixelSource(int height, int width, int resolution, PixelFormat pixelFormat, IElementVisitor2 primary, IVectorSource secondary, IIndexSource ranges, double horizontalScale, double verticalScale)
    {
        this.width = width;
        this.height = height;
        this.resolution = resolution;
        this.pixelFormat = pixelFormat;
        primarySource = primary;
        rangeSource = ranges;
        secondarySource = secondary;
        this.horizontalScale = horizontalScale;
        this.verticalScale = verticalScale;
        // Source size comes from the primary owner's bitmap, or else from the secondary source's
        // bitmap. With neither, both sizes stay zero.
        if (primarySource != null)
        {
            sourceHeight = primarySource.Owner().GetBitmap().Height;
            sourceWidth = primarySource.Owner().GetBitmap().Width;
        }
        else if (secondarySource != null)
        {
            sourceHeight = secondarySource.GetSource().GetBitmap().Height;
            sourceWidth = secondarySource.GetSource().GetBitmap().Width;
            // Converts the secondary 0..1 values to alpha bytes, so 0.25 becomes 63.
            if (secondarySource.GetValues() != null)
            {
                alphaMask = new byte[secondarySource.GetValues().Length];
                for (int i = 0; i < secondarySource.GetValues().Length; i++)
                {
                    alphaMask[i] = (byte)(secondarySource.GetValues()[i] * 255.0);
                }
            }
        }
    }

    public long GetStride()
    {
        return nonOpaqueCount;
    }

    public void SetStride(long value)
    {
        nonOpaqueCount = value;
    }

    public int GetWidth()
    {
        return width;
    }

    public int GetHeight()
    {
        return height;
    }

    public Bitmap GetBitmap()
    {
        // Created on first use and then reused, so the resolution is applied only once.
        if (bitmap == null)
        {
            bitmap = CreateBitmap();
            bitmap.SetResolution(resolution, resolution);
        }

        return bitmap;
    }

    public void SetBitmap(Bitmap value)
    {
        bitmap = value;
    }

    public PixelFormat GetPixelFormat()
    {
        return pixelFormat;
    }

    public BitmapData GetBitmapData()
    {
        return bitmapData;
    }

    /// <summary>
    /// True only when the current row has no source row and no range source is set.
    /// </summary>
    protected virtual bool IsWithoutOverlay()
    {
        if (hasSourceRow)
        {
            return false;
        }

        return rangeSource == null;
    }

    /// <summary>
    /// Bits are read most significant first, so index 10 reads byte 1 with mask 32.
    /// </summary>
    public static bool TestBit(int index, Span<byte> bits)
    {
        byte value = bits[index >> 3];
        byte bit = (byte)(128 >> (index & 7));
        return (value & bit) != 0;
    }

    protected Bitmap CreateBitmap()
    {
        return ImageDownscaler.CreateBitmap(GetHeight(), GetWidth(), GetPixelFormat());
    }

    public void Lock()
    {
        // The output is locked write-only in its own format. A source, if present, is locked
        // read-only in its native format.
        bitmapData = GetBitmap().LockBits(new Rectangle(0, 0, GetBitmap().Width, GetBitmap().Height), ImageLockMode.WriteOnly, GetPixelFormat());
        if (primarySource != null)
        {
            sourceData = primarySource.Owner().GetBitmap().LockBits(new Rectangle(0, 0, primarySource.Owner().GetHeight(), primarySource.Owner().GetWidth()), ImageLockMode.ReadOnly, primarySource.Owner().GetBitmap().PixelFormat);
        }
        else if (secondarySource != null)
        {
            sourceData = secondarySource.GetSource().GetBitmap().LockBits(new Rectangle(0, 0, secondarySource.GetSource().GetHeight(), secondarySource.GetSource().GetWidth()), ImageLockMode.ReadOnly, secondarySource.GetSource().GetBitmap().PixelFormat);
        }
    }

    /// <summary>
    /// Maps an output row to a source row by verticalScale, clamped to the last source row, so row
    /// 9 at scale 0.5 reads source row 4. destination is always the output row itself.
    /// </summary>
    public void SplitPixels(int row, out Span<byte> destination, out Span<byte> source)
    {
        source = default;
        currentRow = row;
        if (sourceData != null && row < sourceHeight)
        {
            hasSourceRow = true;
            sourceRow = verticalScale == 1.0 ? row : Math.Min((int)(row * verticalScale), sourceHeight - 1);
            source = GetRowSpan(sourceData, sourceRow);
        }
        else
        {
            hasSourceRow = false;
        }

        destination = GetRowSpan(bitmapData, row);
    }

    [SecuritySafeCritical]
    public static unsafe Span<byte> GetRowSpan(BitmapData data, int row)
    {
        // Builds a span of Stride bytes that starts at the row's address inside the locked buffer.
        return new Span<byte>(new IntPtr((long)data.Scan0 + (long)(row * data.Stride)).ToPointer(), data.Stride);
    }

    public void WritePixels(Span<byte> row)
    {
    }

    public void Release()
    {
        Bitmap target = GetBitmap();
        target.UnlockBits(bitmapData);
        // Returning after the primary unlock means the secondary branch runs only when there is no
        // primary source.
        if (primarySource != null)
        {
            primarySource.Owner().GetBitmap().UnlockBits(sourceData);
            return;
        }

        if (secondarySource != null)
        {
            secondarySource.GetSource().GetBitmap().UnlockBits(sourceData);
        }
    }

    /// <summary>
    /// Byte index of a pixel's alpha in a row of 4-byte pixels, so pixel 2 gives 11.
    /// </summary>
    public static int GetAlphaIndex(int index)
    {
        return index * 4 + 3;
    }
}
