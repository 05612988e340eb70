/// <summary>
/// Reduces a bitmap to an int hash. The image is scaled to 32 by 32, converted to gray values, its
/// top-left value zeroed and its mean taken. A FrequencyTransform sized from the first nonzero cell
/// runs over the gray grid, and its result becomes 1 where it reaches that mean and 0 elsewhere.
/// The flattened bits are then hashed by HashBytes.
/// </summary>
internal sealed class ImageHasher
{
    /// <summary>
    /// Scans rows in order for the first nonzero value and sizes from its column. No match, or a
    /// column up to 8, gives 8; column 31 throws; columns 25 to 30 give 32; any other column gives
    /// column plus 8, so column 20 gives 28.
    /// </summary>
    private static int GetTransformSize(int[,] a)
    {
        int b = -1;
        for (int c = 0; c < 32; c++)
        {
            for (int d = 0; d < 32; d++)
            {
                if (a[c, d] != 0)
                {
                    b = d;
                    break;
                }
            }
            if (b > -1)
            {
                break;
            }
        }
        if (b <= 8)
        {
            return 8;
        }
        if (b == 31)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580695978));
        }
        if (32 - b < 8)
        {
            return 32;
        }
        return b + 8;
    }
    public static int ComputeHash(System.Drawing.Bitmap a)
    {
        System.Drawing.Size b = new System.Drawing.Size(32, 32);
        System.Drawing.Bitmap f = Resize(a, b);
        System.Drawing.Bitmap g = f;
        int[,] c = ToGrayscale(g);
        ValidationHelpers.DisposeIfNeeded(g);
        ValidationHelpers.DisposeIfNeeded(f);
        // Clearing this cell first means it never counts as the first nonzero value in the size
        // scan.
        c[0, 0] = 0;
        float d = ComputeMean(c);
        int e = GetTransformSize(c);
        FrequencyTransform i = new FrequencyTransform(c, e);
        i.Compute();
        int j = HashBytes(Flatten(Threshold(i.GetResult(), d)));
        return j;
    }
    /// <summary>
    /// Adds each value divided by the element count, so the sum is the mean; for the 32 by 32 grid
    /// each value is divided by 1024.
    /// </summary>
    private static float ComputeMean(int[,] a)
    {
        int[,] b;
        int c, d;
        float e;
        float f = a.Length;
        e = 0f;
        b = a;
        int g = b.GetUpperBound(0);
        int h = b.GetUpperBound(1);
        for (c = b.GetLowerBound(0); c <= g; c++)
        {
            for (d = b.GetLowerBound(1); d <= h; d++)
            {
                int i = b[c, d];
                e += i / f;
            }
        }
        return e;
    }
    /// <summary>
    /// Each pixel becomes the truncated average of its red, green and blue channels, stored as [x,
    /// y], so (10, 20, 31) gives 20.
    /// </summary>
    private static int[,] ToGrayscale(System.Drawing.Bitmap a)
    {
        int h = a.Width;
        int d = a.Height;
        int[,] e = new int[h, d];
        int[,] f = new int[h, d];
        int b, c;
        for (b = 0; b < a.Height; b++)
        {
            for (c = 0; c < a.Width; c++)
            {
                System.Drawing.Color g = a.GetPixel(c, b);
                e[c, b] = (int)((g.R + g.G + g.B) / 3.0);
                f[c, b] = e[c, b];
            }
        }
        return f;
    }
    /// <summary>
    /// Copies row by row, so cell [d, e] lands at index d times the column count plus e.
    /// </summary>
    private static byte[] Flatten(byte[,] a)
    {
        byte[] b = new byte[a.GetLength(1) * a.GetLength(0)];
        int c = 0;
        for (int d = 0; d < a.GetLength(0); d++)
        {
            for (int e = 0; e < a.GetLength(1); e++)
            {
                b[c++] = a[d, e];
            }
        }
        return b;
    }
    /// <summary>
    /// Cells at or above the mean become 1 and all others become 0.
    /// </summary>
    private static byte[,] Threshold(int[,] a, float b)
    {
        byte[,] c = new byte[a.GetLength(0), a.GetLength(1)];
        for (int d = 0; d < a.GetLength(0); d++)
        {
            for (int e = 0; e < a.GetLength(1); e++)
            {
                c[d, e] = (byte)(!(a[d, e] < b) ? 1 : 0);
            }
        }
        return c;
    }
    /// <summary>
    /// Draws the whole image into a new bitmap of the target size, and the caller disposes the
    /// result.
    /// </summary>
    private static System.Drawing.Bitmap Resize(System.Drawing.Image a, System.Drawing.Size b)
    {
        System.Drawing.Bitmap d = new System.Drawing.Bitmap(b.Width, b.Height);
        using (System.Drawing.Graphics e = System.Drawing.Graphics.FromImage(d))
        {
            e.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            e.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            e.DrawImage(a, new System.Drawing.Rectangle(0, 0, b.Width, b.Height));
        }
        return d;
    }
    /// <summary>
    /// Folds each byte in with an xor and a multiply, applies shift-add and shift-xor mixing steps,
    /// and returns the absolute value.
    /// </summary>
    public static int HashBytes(byte[] a)
    {
        int b = -2128831035;
        for (int c = 0; c < a.Length; c++)
        {
            b = (b ^ a[c]) * 16777619;
        }
        b += b << 13;
        b ^= b >> 7;
        b += b << 3;
        b ^= b >> 17;
        b += b << 5;
        return System.Math.Abs(b);
    }
}
