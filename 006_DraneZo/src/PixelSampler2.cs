/// <summary>
/// Reads pixels of a raster and splits them into components.
/// </summary>
internal sealed class PixelSampler2 : IImageReader
{
#pragma warning disable 1591
    /// <summary>
    /// Always zero.
    /// </summary>
    public int ReadCount()
#pragma warning restore 1591
    {
        return 0;
    }

#pragma warning disable 1591
    /// <summary>
    /// Pixel (a, b) lies in the rectangle from (c, d) inclusive to (e, f) exclusive, stored row by
    /// row with stride e - c; g is not read. Example: c = 10, d = 20, e = 110 and pixel (15, 22)
    /// give index 5 + 2 * 100 = 205. The &amp; 0xff masks are needed because &gt;&gt; on a negative
    /// int fills with the sign bit.
    /// </summary>
    public void ReadPixels(
#pragma warning restore 1591
        int a,
        int b,
        int c,
        int d,
        int e,
        int f,
        int g,
        int[] h,
        out float i,
        out float j,
        out float k,
        out float l)
    {
        // Check if the pixel is outside the rectangle of this raster
        if (a < c || b < d || a >= e || b >= f)
        {
            // Outside points yield all zeros, the same as a transparent black pixel inside.
            i = 0.0f;
            j = 0.0f;
            k = 0.0f;
            l = 0.0f;
            return;
        }

        // Read the pixel from the raster
        int pixel = h[(a - c) + (b - d) * (e - c)];

        // Split the color components
        i = ((pixel >> 24) & 0xff) / 255f;
        j = ((pixel >> 16) & 0xff) / 255f;
        k = ((pixel >> 8) & 0xff) / 255f;
        l = ((pixel) & 0xff) / 255f;
    }

#pragma warning disable 1591
    public void ReadPixels(
#pragma warning restore 1591
        int a,
        int b,
        int c,
        int d,
        int e,
        int f,
        int g,
        int[] h,
        out int i,
        out int j,
        out int k,
        out int l)
    {
        // Check if the pixel is outside the rectangle of this raster
        if (a < c || b < d || a >= e || b >= f)
        {
            i = 0;
            j = 0;
            k = 0;
            l = 0;
            return;
        }

        // Read the pixel from the raster
        int pixel = h[(a - c) + (b - d) * (e - c)];

        // Split the color components
        i = (pixel >> 24) & 0xff;
        // Same byte order as the float overload, without scaling, so each value is 0 to 255.
        j = (pixel >> 16) & 0xff;
        k = (pixel >> 8) & 0xff;
        l = (pixel) & 0xff;
    }
}
