/*
 * Chooses reduced bitmap sizes under memory pressure. IsMemoryError classifies exceptions, and
 * CollectGarbage counts each flush in GcCount. ComputeScale uses that count to pick a row of scale
 * factors, so the more flushes have happened, the smaller the result. ScaleToFit converts a point
 * size to pixels, caps it, runs ComputeScale and converts back.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing;

sealed partial class ImageDownscaler
{
    private ImageDownscaler()
    {
        // Row n is used after n garbage collections and column k for size bucket k. Row 0 keeps
        // full size, and later rows shrink large images more.
        this.scaleFactors = new float[4][];
        this.scaleFactors[0] = new float[] {
            1f,
            1f,
            1f,
            1f
        };
        this.scaleFactors[1] = new float[] {
            1f,
            0.7f,
            0.5f,
            0.15f
        };
        this.scaleFactors[2] = new float[] {
            1f,
            0.5f,
            0.3f,
            0.1f
        };
        this.scaleFactors[3] = new float[] {
            1f,
            0.3f,
            0.15f,
            0.1f
        };
    }
    internal int GcCount;
    internal bool EnableDownscale = true;
    private int maxGcAttempts = 3;
    private int scaleStartAttempt = 2;
    private float[][] scaleFactors;
    private double smallSizeLimit = 10000000.0;
    private double mediumSizeLimit = 100000000.0;
    private double largeSizeLimit = 1000000000.0;
    private double hugeSizeLimit = 100000000000.0;
    private float maxDimension = 3000f;
    private int scopeDepth;
    /// <summary>
    /// ComputeScale throws OutOfMemoryException while GcCount is at or below this limit. When the
    /// retry flag is set, this check applies only if AllowAggressiveScale is on.
    /// </summary>
    internal static int OutOfMemoryLimit = int.MinValue;
    internal static bool AllowAggressiveScale = false;
    internal static bool DisableScaling = false;
    public static ImageDownscaler FromContext(IOptionHolder holder)
    {
        return holder.GetBounds();
    }
    public static ImageDownscaler Create()
    {
        return new ImageDownscaler();
    }
    internal void BeginScope()
    {
        this.scopeDepth++;
    }
    internal void EndScope()
    {
        this.scopeDepth--;
    }
    internal bool IsScoped()
    {
        return this.scopeDepth > 0;
    }
    /// <summary>
    /// OutOfMemoryException always counts. ArgumentException and OverflowException count only when
    /// their text contains a fixed marker, and every other type does not.
    /// </summary>
    internal static bool IsMemoryError(Exception exception)
    {
        if (exception is OutOfMemoryException)
        {
            return true;
        }
        if ((!(exception is ArgumentException)) && (!(exception is OverflowException)))
        {
            return false;
        }
        return exception.ToString().IndexOf(StringDecoder2.GetString(1581139456)) >= 0;
    }
    internal GcResult CollectGarbage()
    {
        if (this.GcCount < this.maxGcAttempts)
        {
            // The second collection reclaims objects whose finalizers ran in between. At most
            // maxGcAttempts (3) flushes succeed, because this method does not reset GcCount.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            this.GcCount++;
            return GcResult.MemoryFlushed;
        }
        return GcResult.Failed;
    }
    public static Bitmap CreateBitmap(int width, int height)
    {
        return new Bitmap(width, height);
    }
    public static Bitmap CreateBitmap(int width, int height, PixelFormat format)
    {
        return new Bitmap(width, height, format);
    }
    internal void ComputeScale(int width, int height, int bytesPerPixel, out int scaledWidth, out int scaledHeight, out float scale)
    {
        this.ComputeScale(width, height, bytesPerPixel, out scaledWidth, out scaledHeight, out scale, false);
    }
    internal void ComputeScale(int width, int height, int bytesPerPixel, out int scaledWidth, out int scaledHeight, out float scale, bool afterRetries)
    {
        if ((!afterRetries || AllowAggressiveScale) && (this.GcCount <= OutOfMemoryLimit))
        {
            throw new OutOfMemoryException(StringDecoder2.GetString(1581139502));
        }
        // Bytes needed, for example 2000 x 2000 x 3 = 12,000,000, which lands in bucket 1. A size
        // exactly equal to a limit matches no middle branch and falls to bucket 4.
        double num = (double)width * (double)height * (double)bytesPerPixel;
        int num2;
        if (num < this.smallSizeLimit)
        {
            num2 = 0;
        }
        else if ((num > this.smallSizeLimit) && (num < this.mediumSizeLimit))
        {
            num2 = 1;
        }
        else if ((num > this.mediumSizeLimit) && (num < this.largeSizeLimit))
        {
            num2 = 2;
        }
        else if ((num > this.largeSizeLimit) && (num < this.hugeSizeLimit))
        {
            num2 = 3;
        }
        else
        {
            num2 = 4;
        }
        // Without the retry flag, scaling applies at once; with it, scaling starts only after
        // scaleStartAttempt (2) collections. For example, bucket 1 after two collections uses 0.5,
        // giving 1000 x 1000.
        if (!afterRetries || (this.GcCount >= this.scaleStartAttempt))
        {
            if (!DisableScaling)
            {
                if (num2 < 4)
                {
                    scale = this.scaleFactors[this.GcCount][num2];
                }
                else if (width > height)
                {
                    scale = this.maxDimension / (float)width;
                }
                else
                {
                    scale = this.maxDimension / (float)height;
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
        scaledWidth = (int)((float)width * scale);
        scaledHeight = (int)((float)height * scale);
    }
    public void ScaleToFit(IPageContext page, double resolutionX, double resolutionY, ref double width, ref double height)
    {
        // Returns with width and height unchanged when the page resource is null.
        if (page.GetResources().__na0e8332b7515d0a190e12b40() == null)
        {
            return;
        }
        // Pixel-area ceiling; each dimension term uses integer division before the two are
        // multiplied.
        int num = 842 * PdfUtility.DefaultWidthLimit / 72 * (595 * PdfUtility.DefaultWidthLimit / 72);
        // Points to pixels, so 612 points at 144 dpi becomes 1224 pixels.
        width = width * resolutionX / 72.0;
        height = height * resolutionY / 72.0;
        // Each pass halves both sides, which quarters the area and keeps the aspect ratio.
        while (width * height > (double)num)
        {
            width /= 2.0;
            height /= 2.0;
        }
        if (this.EnableDownscale)
        {
            int num2;
            int num3;
            float num4;
            // Three bytes per pixel with the retry flag, so shrinking happens only after two
            // collections, and the result is used only when the scale is below 1.
            this.ComputeScale((int)width, (int)height, 3, out num2, out num3, out num4, true);
            if (num4 < 1f)
            {
                width = num2;
                height = num3;
            }
        }
        width = width * 72.0 / resolutionX;
        height = height * 72.0 / resolutionY;
    }
}
