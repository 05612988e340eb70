/*
 * Renders into a target bitmap one scan line at a time, optionally reading a matching row from a
 * source image taken from Source, or from AlternateSource when Source is null. LockBits2 locks the
 * target for writing and the source for reading. Then, for each row, GetRow copies out the target
 * line and, when one exists, the source line. WriteRow copies a processed buffer back into the row
 * last fetched, and UnlockBits2 releases both locks. GetRow also sets currentRow and
 * UseSourceRows, which WriteRow and HasNoPalette read.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;


internal abstract class BitmapBuffer
{
    protected bool IsInitialized;

    private Int32 imageHeight;
    private Int32 imageWidth;
    private Int32 resolution;
    private Bitmap image;
    private readonly PixelFormat pixelFormat;
    private BitmapData lockedData; // Data of the image that will be rendered
    private BitmapData sourceData; // Data of the mask
    protected bool UseSourceRows;
    private int sourceHeight;
    protected int SourceWidth;
    protected double Zoom;
    private double sourceScale;
    private int sourceRow;
    private int currentRow;
    protected IGraphicsSource Source;
    protected abnh AlternateSource;
    protected abod Overlay;
    protected byte[] AlphaValues;
    protected byte[] PixelBytes = new byte[4];
    protected bool HasAlpha;
    protected byte Mask;
    protected byte Threshold;
    internal long Offset;

    public BitmapBuffer(int width, int height, int pym, PixelFormat format, IGraphicsSource source, abnh mask, abod overlay, double scale, double saveScale)
    {
        imageHeight = height;
        imageWidth = width;
        resolution = pym;
        pixelFormat = format;
        Source = source;
        Overlay = overlay;
        AlternateSource = mask;

        Zoom = scale;
        sourceScale = saveScale;



        // Source dimensions come from Source first; if both sources are null they stay 0, so
        // GetRow never reads a source row.
        if (Source != null)
        {
            sourceHeight = Source.Surface().get_Image().Height;
            SourceWidth = Source.Surface().get_Image().Width;
        }
        else
        {
            if (AlternateSource != null)
            {
                sourceHeight = AlternateSource.Surface().get_Image().Height;
                SourceWidth = AlternateSource.Surface().get_Image().Width;
                if (AlternateSource.__na67cf1294e4c409c66782f6c() != null)
                {
                    AlphaValues = new byte[AlternateSource.__na67cf1294e4c409c66782f6c().Length];
                    for (int i = 0; i < AlternateSource.__na67cf1294e4c409c66782f6c().Length; i++)
                    {
                        // Each alpha value is scaled to a byte and truncated by the cast, so 0.5
                        // becomes 127.5 and then 127.
                        AlphaValues[i] = (byte)(AlternateSource.__na67cf1294e4c409c66782f6c()[i] * 255d);
                    }
                }
            }
        }

    }

    #region Properties

    public Int64 get_Position()
    {
        return Offset;
    }
    public void set_Position(Int64 time)
    {
        Offset = time;
    }

    public Int32 get_Height()
    {
        return imageHeight;
    }


    public Int32 get_Width()
    {
        return imageWidth;
    }

    /// <summary>
    /// Gets, sets the image where the SignatureImage is rendered to. The resolution may changed
    /// </summary>
    public Bitmap get_Image()
    {
        // The bitmap is created on first access and only then given the stored resolution. A
        // bitmap passed to set_Image keeps its own resolution.
        if (image == null)
        {
            image = CreateBitmap();
            image.SetResolution(resolution, resolution);
        }

        return image;
    }
    public void set_Image(Bitmap image)
    {
        this.image = image;
    }

    public PixelFormat get_PixelFormat()
    {
        return pixelFormat;
    }

    public BitmapData get_LockedData()
    {
        return lockedData;
    }

    #endregion Properties

    /// <summary>
    /// Indicates if we have just one image
    /// </summary>
    protected virtual bool HasNoPalette()
    {
        // True only when the last GetRow found no source row for its y and there is no Overlay.
        return UseSourceRows == false && Overlay == null;
    }

    /// <summary>
    /// Determines whether the given bit in a byte buffer is set
    /// </summary>
    public static bool TestBit(int bitIndex, byte[] buffer)
    {
        // Bits are numbered most significant first within each byte: bitIndex 10 reads byte 1 with
        // mask 1 << 5, which is 0x20.
        return (buffer[bitIndex >> 3] & (1 << (7 - (bitIndex & 7)))) != 0;
    }


    #region Render Methods

    /// <summary>
    /// Creates a new Bitmap of the rendered size (width * height)
    /// </summary>
    protected Bitmap CreateBitmap()
    {
        return BitmapFactory.bnid(get_Width(), get_Height(), get_PixelFormat());
    }

    /// <summary>
    /// Locks the internal Rendering Bitmap, and the mask
    /// </summary>
    public void LockBits2()
    {
        // Locks the whole target. Each source is locked in its own pixel format, so row bytes
        // follow that format, not pixelFormat.
        lockedData = get_Image().LockBits(new Rectangle(0, 0, get_Image().Width, get_Image().Height), ImageLockMode.WriteOnly, get_PixelFormat());
        if (Source != null)
            sourceData = Source.Surface().get_Image().LockBits(new Rectangle(0, 0, Source.Surface().get_Width(), Source.Surface().get_Height()), ImageLockMode.ReadOnly, Source.Surface().get_Image().PixelFormat);
        else
            if (AlternateSource != null)
                sourceData = AlternateSource.Surface().get_Image().LockBits(new Rectangle(0, 0, AlternateSource.Surface().get_Width(), AlternateSource.Surface().get_Height()), ImageLockMode.ReadOnly, AlternateSource.Surface().get_Image().PixelFormat);
    }

    public void GetRow(int y, out byte[] bitmap, out byte[] mask)
    {
        mask = null;

        currentRow = y;

        // Rows at or past the source height get a null mask. For source rows, y is scaled and
        // clamped: with sourceScale 0.5, y 10 reads row 5, and a result past the last row is held
        // at sourceHeight - 1.
        if (sourceData != null && y < sourceHeight)
        {
            UseSourceRows = true;
            sourceRow = sourceScale == 1 ? y : Math.Min((int)(y * sourceScale), sourceHeight - 1);

            mask = ReadRow(sourceData, sourceRow);
        }
        else
            UseSourceRows = false;

        // The returned buffer is a copy, so edits reach the image only through WriteRow.
        bitmap = ReadRow(lockedData, y);
    }


    public static byte[] ReadRow(BitmapData bitmapData, int y)
    {
        // The buffer is Stride bytes long, including any row padding, not just width times pixel
        // size.
        byte[] result = new byte[bitmapData.Stride];
        LayerCompositor.CopyScanLineToBuffer(bitmapData, result, y);
        return result;
    }

    public void WriteRow(byte[] buffer)
    {
        // Writes to the row from the most recent GetRow, so each WriteRow must come after the
        // GetRow for the same row.
        LayerCompositor.CopyBufferToScanLine(buffer, lockedData, currentRow);
    }

    /// <summary>
    /// Unlocks the internal bitmap, and the mask
    /// </summary>
    public void UnlockBits2()
    {
        // Must follow LockBits2 while Source and AlternateSource are unchanged, because the source
        // is unlocked through the same branch that locked it.
        get_Image().UnlockBits(lockedData);
        if (Source != null)
            Source.Surface().get_Image().UnlockBits(sourceData);
        else
            if (AlternateSource != null)
                AlternateSource.Surface().get_Image().UnlockBits(sourceData);
    }

    public static int GetStride(int antialiasing)
    {
        // Four bytes per step plus three, so 2 gives 11.
        return (antialiasing * 4 + 3);
    }

    public abstract void Process(byte[] bitmap, byte[] dib, byte[] mask);
    #endregion
}
