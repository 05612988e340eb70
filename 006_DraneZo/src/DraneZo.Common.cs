/*
 * Supports drawing fills and bitmaps when memory is short. FillBase keeps a wrap mode and a
 * Transform that is created on first request. BitmapScaler counts forced garbage collections. It
 * combines that count with a size level, taken from width times height times channels, to pick a
 * downscale factor from a fixed table. ClampBitmapSize converts a size to pixels, halves it until
 * it is under a pixel limit, applies that factor and converts it back. TextBinding stores a text
 * and a value source, and its overrides are empty.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal abstract partial class FillBase : PaintBase
{
    private Transform transform;
    private WrapMode wrapMode;

    /// <summary>
    /// Runs after the owner constructor, so the wrap mode is set once that constructor has
    /// finished.
    /// </summary>
    protected FillBase(WrapMode mode, thp owner) : this(owner)
    {
        SetWrapMode(mode);
    }

    /// <summary>
    /// Creates the Transform on first request, so this never returns null. If SetTransform(null) is
    /// called, the next call creates a new instance.
    /// </summary>
    public Transform GetTransform()
    {
        if (transform == null)
        {
            transform = new Transform();
        }
        return transform;
    }

    public void SetTransform(Transform value)
    {
        transform = value;
    }

    public WrapMode GetWrapMode()
    {
        return wrapMode;
    }

    public void SetWrapMode(WrapMode mode)
    {
        wrapMode = mode;
    }
}

internal sealed partial class BitmapScaler
{
    /// <summary>
    /// Counts successful CollectGarbage runs. It selects the row of scaleTable, so each later retry
    /// shrinks bitmaps more.
    /// </summary>
    internal int collectionCount;
    /// <summary>
    /// Rows are indexed by collectionCount (0 to 3) and columns by the size level 0 to 3 from
    /// ComputeScale. Row 0 keeps full size, and row 2 at level 1 gives 0.5.
    /// </summary>
    private float[][] scaleTable;
    /// <summary>
    /// Nesting counter: IsSuppressed is true while BeginSuppression calls outnumber EndSuppression
    /// calls.
    /// </summary>
    private int suppressionCount;
    internal bool OptimizeResolution = true;
    /// <summary>
    /// Upper limit on CollectGarbage runs; it equals the last row index of scaleTable.
    /// </summary>
    private int maxCollections = 3;
    /// <summary>
    /// In relaxed mode, scaling starts only once this many collections have run.
    /// </summary>
    private int relaxedCollections = 2;
    /// <summary>
    /// These four thresholds on width*height*channels separate the levels 0 to 4.
    /// </summary>
    private double smallSize = 1e+07;
    private double mediumSize = 1e+08;
    private double largeSize = 1e+09;
    private double hugeSize = 1e+11;
    /// <summary>
    /// Target length for the longer side when the size reaches level 4.
    /// </summary>
    private float maxDimension = 3000f;

    private BitmapScaler()
    {
        scaleTable = new float[][]
        {
            new float[] { 1f, 1f, 1f, 1f },
            new float[] { 1f, 0.7f, 0.5f, 0.15f },
            new float[] { 1f, 0.5f, 0.3f, 0.1f },
            new float[] { 1f, 0.3f, 0.15f, 0.1f }
        };
    }

    /// <summary>
    /// ComputeScale throws OutOfMemoryException when collectionCount is at or below this value.
    /// With int.MinValue, the check never throws for a non-negative count.
    /// </summary>
    internal static int MemoryFloor = int.MinValue;
    internal static bool AllowLowMemoryRetry = false;
    internal static bool ForceLowDetail = false;

    public static BitmapScaler FromContext(RenderContext context)
    {
        return context.__n6a3d5f64a2de32ce49bcb32c();
    }

    public static BitmapScaler Create()
    {
        return new BitmapScaler();
    }

    internal void BeginSuppression()
    {
        suppressionCount++;
    }

    internal void EndSuppression()
    {
        suppressionCount--;
    }

    internal bool IsSuppressed()
    {
        return suppressionCount > 0;
    }

    /// <summary>
    /// An OutOfMemoryException always counts as a memory failure. An ArgumentException or
    /// OverflowException counts only when its text contains a string from the string table, and any
    /// other type gives false.
    /// </summary>
    internal static bool IsMemoryException(Exception exception)
    {
        if (exception is OutOfMemoryException)
        {
            return true;
        }
        if (exception is ArgumentException || exception is OverflowException)
        {
            return exception.ToString().IndexOf(StringTable.bjbg(392143266)) >= 0;
        }
        return false;
    }

    /// <summary>
    /// Collects, waits for finalizers, then collects again so that memory freed by those finalizers
    /// is also reclaimed. Each run increments collectionCount up to maxCollections; after that it
    /// only reports Exhausted.
    /// </summary>
    internal BitmapScaler.CollectionStatus CollectGarbage()
    {
        if (collectionCount < maxCollections)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            collectionCount++;
            return BitmapScaler.CollectionStatus.Collected;
        }
        return BitmapScaler.CollectionStatus.Exhausted;
    }

    public static Bitmap CreateBitmap(int width, int height)
    {
        return new Bitmap(width, height);
    }

    public static Bitmap CreateBitmap(int width, int height, PixelFormat format)
    {
        return new Bitmap(width, height, format);
    }

    internal void ComputeScale(int width, int height, int channels, out int scaledWidth, out int scaledHeight, out float scale)
    {
        ComputeScale(width, height, channels, out scaledWidth, out scaledHeight, out scale, false);
    }

    /// <summary>
    /// Example: 4000 x 3000 with 3 channels is 3.6e7, which is level 1; after one collection the
    /// scale is 0.7, giving 2800 x 2100. 400000 x 100000 x 3 is 1.2e11, which is level 4, so the
    /// scale is 3000/400000 = 0.0075, giving 3000 x 750.
    /// </summary>
    internal void ComputeScale(int width, int height, int channels, out int scaledWidth, out int scaledHeight, out float scale, bool relaxed)
    {
        // In relaxed mode the memory floor check is skipped unless AllowLowMemoryRetry is set.
        if (!relaxed || AllowLowMemoryRetry)
        {
            if (collectionCount <= MemoryFloor)
            {
                throw new OutOfMemoryException(StringTable.bjbg(392143284));
            }
        }
        double size = (double)width * (double)height * channels;
        int level;
        if (size < smallSize)
        {
            level = 0;
        }
        else if (size >= smallSize && size < mediumSize)
        {
            level = 1;
        }
        else if (size >= mediumSize && size < largeSize)
        {
            level = 2;
        }
        else if (size >= largeSize && size < hugeSize)
        {
            level = 3;
        }
        else
        {
            level = 4;
        }
        // Strict calls always compute a scale. Relaxed calls keep scale 1 until collectionCount
        // reaches relaxedCollections. ForceLowDetail overrides both the table and the level-4 rule
        // with 0.5.
        if (!relaxed || collectionCount >= relaxedCollections)
        {
            if (!ForceLowDetail)
            {
                if (level < 4)
                {
                    scale = scaleTable[collectionCount][level];
                }
                else if (width > height)
                {
                    scale = maxDimension / width;
                }
                else
                {
                    scale = maxDimension / height;
                }
            }
            else
            {
                scale = 0.5f;
            }
        }
        else
        {
            scale = 1f;
        }
        // The cast truncates toward zero, so a small size times a fraction can become 0.
        scaledWidth = (int)(width * scale);
        scaledHeight = (int)(height * scale);
    }

    /// <summary>
    /// Width and height come in and go out in units of 1/72, converted with the given resolutions.
    /// Nothing changes when the value looked up from the page is null.
    /// </summary>
    public void ClampBitmapSize(DocumentPage page, double horizontalResolution, double verticalResolution, ref double width, ref double height)
    {
        if (page.__n3e15d374cdc20d80cf71eaf3().__n1b799d45f7612177bf91091a() == null)
        {
            return;
        }
        // Integer arithmetic: each side is multiplied by gsfh before dividing by 72, and the two
        // truncated results are multiplied as int.
        int maxPixels = 842 * ScreenMetrics.gsfh / 72 * (595 * ScreenMetrics.gsfh / 72);
        width = width * horizontalResolution / 72d;
        height = height * verticalResolution / 72d;
        // Halving both sides quarters the area, so an area 4.5 times the limit needs two passes.
        while (width * height > maxPixels)
        {
            width = width / 2d;
            height = height / 2d;
        }
        if (OptimizeResolution)
        {
            int scaledWidth, scaledHeight;
            float scale;
            // Relaxed call with 3 channels. It shrinks the size further only after enough
            // collections, and the result is used only when the scale is below 1.
            ComputeScale((int)width, (int)height, 3, out scaledWidth, out scaledHeight, out scale, true);
            if (scale < 1f)
            {
                width = scaledWidth;
                height = scaledHeight;
            }
        }
        // Converts back to units of 1/72 with the same resolutions used above.
        width = width * 72d / horizontalResolution;
        height = height * 72d / verticalResolution;
    }
}

/// <summary>
/// Holds a text and a value source set in the constructor. Neither override below changes them.
/// </summary>
internal sealed class TextBinding : BindingBase
{
    public TextBinding(string text, ValueSource source)
    {
        bbrx = text;
        bbrv = source;
    }

    public override void Attach(ValueSource source)
    {
    }

    public override void __n2b955c3167e993ffaff8f68c()
    {
    }
}
